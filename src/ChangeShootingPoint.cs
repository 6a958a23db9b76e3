/*
 * Slides the object straight from its Start position to shootingPoint over timeForChange seconds,
 * then holds it there.
 */
using UnityEngine;

public class ChangeShootingPoint : MonoBehaviour {

	public Transform shootingPoint;
	public float timeForChange = 3f;
	Vector3 startPosition;
	float elapsed;

	void Start () {
		startPosition = transform.position;
	}

	void Update () {
		elapsed += Time.deltaTime;
		transform.position = Vector3.Lerp (startPosition, shootingPoint.position, elapsed / timeForChange);
	}
}
