/*
 * Spawns one enemy per spawn point when the scene starts, then sends totalStreak further waves,
 * timeforNext seconds apart, each spawned at this object's position.
 */
using UnityEngine;
using System.Collections;

public class GenerateEnemies : MonoBehaviour {

	public Transform[] spawnPoints;
	/// <summary>
	/// Read with the same index as spawnPoints, so it needs at least as many entries.
	/// </summary>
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
		for(int spawnIndex=0; spawnIndex < spawnPoints.Length; spawnIndex++){
			Vector3 position = spawnPoints[spawnIndex].position;
			GameObject enemy = Instantiate(ObjectToGenerate,position,Quaternion.identity) as GameObject;
			// The prefab must carry ChangeShootingPoint; each enemy aims at the shooting position
			// that matches its spawn index.
			enemy.GetComponent<ChangeShootingPoint>().shootingPoint =shootingPos[spawnIndex];
			enemy.SetActive(true);
		}
	}

	void GenerateObjects (bool next) {
		if (next == false) {
			return;
				}
		print ("coming next");
		for(int spawnIndex=0; spawnIndex < spawnPoints.Length; spawnIndex++){
			Vector3 position = transform.position;
			GameObject enemy = Instantiate(ObjectToGenerate,position,Quaternion.identity) as GameObject;
			enemy.GetComponent<ChangeShootingPoint>().shootingPoint =shootingPos[spawnIndex];
			enemy.GetComponent<ChangeShootingPoint>().timeForChange = 1f;
			enemy.SetActive(true);
		}
	}

	IEnumerator WaitForNextStreak(float time){
		// Each wait comes before its wave, so with the defaults one extra wave arrives after 16
		// seconds.
		for(int i=1;i<=totalStreak;i++){
			yield return new WaitForSeconds(time);
			GenerateObjects (true);}
	}
}
