/*
 * Each frame, stops and punches the target when within the agent's stopping distance, chases it
 * while closer than maxRange, and otherwise leaves the agent and animator as they were.
 */
using UnityEngine;
using System.Collections;

public class Attack : MonoBehaviour {

	float distance;
	public GameObject target;
	NavMeshAgent agent;
	Animator anim;
	public float maxRange = 20f;

	// Use this for initialization
	void Start () {
		agent = GetComponent<NavMeshAgent> ();
		anim = GetComponent<Animator> ();

	
	}
	
	// Update is called once per frame
	void Update () {
		// Requires target to be assigned before the first Update, since its position is read every
		// frame.
		distance = Vector3.Distance (transform.position, target.transform.position);

		if (distance <= agent.stoppingDistance) {
						GetComponent<NavMeshAgent> ().Stop ();
			anim.SetBool("isJogging", false);
						gameObject.transform.LookAt (target.transform);
			anim.SetBool("isPunching", true);
				}
		else  if (distance > agent.stoppingDistance && distance < maxRange){
			transform.LookAt (target.transform);
						GetComponent<NavMeshAgent> ().SetDestination (target.transform.position);
			anim.SetBool ("isJogging", true);
						GetComponent<NavMeshAgent> ().Resume ();
			anim.SetBool("isPunching", false);
		}
			
			
	
	}

	IEnumerator wait_for_it(){
		yield return new WaitForSeconds(5);
	}
}
