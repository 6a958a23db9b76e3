using UnityEngine;
using System.Collections;

/// <summary>
/// Spawns one enemy per spawn point at start, then totalStreak further waves at this object's
/// position, one every timeforNext seconds.
/// </summary>
public class GenerateEnemies : MonoBehaviour {

	public Transform[] spawnPoints;
	public Transform[] shootingPos;
	public GameObject ObjectToGenerate;
	public int totalStreak = 1;
	public float timeforNext = 16f;

	// Use this for initialization
	void Start () {
		GenerateObjects();
		StartCoroutine(WaitForNextStreak (timeforNext));
	}
	
	void GenerateObjects () {
		int i = 0;
		for(int spawnIndex=0; spawnIndex < spawnPoints.Length; spawnIndex++){
			Vector3 position = spawnPoints[spawnIndex].position;
			GameObject temp = Instantiate(ObjectToGenerate,position,Quaternion.identity) as GameObject;
			temp.GetComponent<ChangeShootingPoint>().shootingPoint =shootingPos[i++];
			temp.SetActive(true);
		}
	}

	void GenerateObjects (bool next) {
		if (next == false) {
			return;
				}
		print ("coming next");
		int i = 0;
		for(int spawnIndex=0; spawnIndex < spawnPoints.Length; spawnIndex++){
			Vector3 position = transform.position;
			GameObject temp = Instantiate(ObjectToGenerate,position,Quaternion.identity) as GameObject;
			// shootingPos is indexed in step with spawnPoints, so it needs at least
			// spawnPoints.Length entries.
			temp.GetComponent<ChangeShootingPoint>().shootingPoint =shootingPos[i++];
			// Later waves reach their shooting positions in 1 second.
			temp.GetComponent<ChangeShootingPoint>().timeForChange = 1f;
			temp.SetActive(true);
		}
	}

	IEnumerator WaitForNextStreak(float time){
		// With totalStreak 3 and time 16, waves come at 16, 32 and 48 seconds.
		for(int i=1;i<=totalStreak;i++){
			yield return new WaitForSeconds(time);
			GenerateObjects (true);}
	}
}
