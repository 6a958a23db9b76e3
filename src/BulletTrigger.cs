using UnityEngine;

public class BulletTrigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnTriggerEnter(Collider obj){

		// Only colliders tagged Walls destroy the bullet; any other trigger contact is ignored.
		if (obj.tag == "Walls") {


			Destroy(gameObject);
		}

	}
}
