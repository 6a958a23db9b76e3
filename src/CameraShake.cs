/*
 * Jitters the object's local position while shakeDuration counts down, then puts it back where the
 * shake began.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {

	public float shakeDuration;
	float shakeAmount = 0.2f;
	Vector3 originalPosition;
	bool shaking;

	void Update () {
		if (shakeDuration <= 0)
			return;
		if (!shaking)
			originalPosition = transform.localPosition;
		shakeDuration -= Time.deltaTime;
		shaking = shakeDuration > 0;
		transform.localPosition = shaking ? originalPosition + Random.insideUnitSphere * shakeAmount : originalPosition;
	}
}
