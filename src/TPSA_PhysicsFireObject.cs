/*
 * Script on a launched projectile: on a collision it damages an Enemy-tagged target that has
 * Health, sends the damage record up the hit object's hierarchy, then destroys itself.
 */
using UnityEngine;

public class TPSA_PhysicsFireObject : MonoBehaviour
{
    public Rigidbody SelfRigidBody;
    public TPSA_Damage DamageInformation;

    void Awake()
    {
        SelfRigidBody = GetComponent<Rigidbody>();
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.tag == "Enemy" && collision.collider.GetComponent<Health>())
        {
            collision.collider.GetComponent<Health>().ApplyDamage(DamageInformation.Damage);
        }

        collision.collider.SendMessageUpwards("ReceiveDamage", DamageInformation, SendMessageOptions.DontRequireReceiver);
        Destroy(gameObject);
    }
}
