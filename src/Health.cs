/*
 * Subtracts damage from health and destroys the object at zero or below.
 */
using UnityEngine;

public class Health : MonoBehaviour {

	public float health = 100f;

	public void ApplyDamage (float damage) {
		health -= damage;
		if (health <= 0)
			Destroy (gameObject);
	}
}
