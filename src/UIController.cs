/*
 * Shows the level-fail panel when LevelFail is called.
 */
using UnityEngine;

public class UIController : MonoBehaviour {

	public GameObject levelFailPanel;

	public void LevelFail () {
		levelFailPanel.SetActive (true);
	}
}
