/*
 * Reacts to trigger entries. The player switches character, shows the gunman and sets the picking
 * animation for 10 seconds, while a bullet spawns a particle and shakes the camera for 0.5
 * seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TriggerEndPoint : MonoBehaviour {

	private GameObject player;
	public GameObject GM;
	public GameObject gunMan;

	public GameObject particle;
	public GameObject camera_main;


	private GameObject part;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider obj) {
		if (obj.tag == "Player") {
			GetComponent<SwitchPlayer>().OnClick_Switch();
			player = GameObject.Find("bad_guy3");
			gunMan.SetActive(true);
			player.GetComponent<Animator>().SetBool("isPicking", true);

			StartCoroutine("wait_for_it");
		}

		if (obj.tag == "Bullet") {

			part = Instantiate(particle, obj.transform.position, Quaternion.identity) as GameObject;

			camera_main.GetComponent<CameraShake>().enabled = true;
			camera_main.GetComponent<CameraShake>().shakeDuration = 0.5f;
			// Shake and particle last 0.5 seconds.
			StartCoroutine("wait_for_it_heli");
			
		}


		print (obj.tag);
	}

	
	IEnumerator wait_for_it_heli()
	{
		GameObject current = part;
		yield return new WaitForSeconds(0.5f);
		// Only the coroutine for the newest particle turns the shake off, so overlapping hits keep
		// shaking; each destroys its own particle.
		if (part == current)
			camera_main.GetComponent<CameraShake>().enabled = false;
		Destroy(current);
	}

	IEnumerator wait_for_it()
	{
		// The picking animation flag stays on for 10 seconds after the player enters.
		yield return new WaitForSeconds(10f);
		player.GetComponent<Animator>().SetBool("isPicking", false);
	}
}
