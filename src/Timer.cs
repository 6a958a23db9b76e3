/*
 * Counts Level_clockTime down while allowTimer is on and shows it as mm:ss. Once it falls below 1
 * second it calls UIController.LevelFail a single time and stops.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour {
	public Text timerText;
	public float Level_clockTime;
	public bool allowTimer;

    public void LevelTimer()
    {
        if (Level_clockTime > 0)
        {
            Level_clockTime -= Time.deltaTime;
        }
        // Example: 125.7 seconds truncates to 125, showing 02:05.
        int seconds = (int)Level_clockTime % 60;
        int minutes = (int)Level_clockTime / 60;
        timerText.text = minutes.ToString("00")+":"+seconds.ToString("00");
    }

	// Update is called once per frame
	void Update () {
		if (allowTimer == true) {
			LevelTimer ();

			if (Level_clockTime < 1) {
				GameObject.Find("UIController").GetComponent<UIController>().LevelFail();
				allowTimer = false;
			}
		}
	}
}
