/*
 * Per-weapon settings and state, one per entry of TPSA_WeaponController.Weapons: model and hand
 * targets, ammunition counts, firing mode, projectile, sounds and effects.
 */
using UnityEngine;

[System.Serializable]
public class TPSA_WeaponConfig
{
    public int WeaponId;
    public bool HasWeapon;
    public bool IsSelected;
    public GameObject WeaponGM;
    public Transform Weapon;
    public Transform LeftHandIK;
    public Vector3 RightHandRotationAdjust;
    public int BulletBoxCount;
    public int BulletsLeft;
    public int MaxBullets;
    public bool UseScope;
    public Texture Crosshair;
    public Texture Scope;
    /// <summary>
    /// The example leaves this null for the raycast pistol and gives the rocket and grenade
    /// templates to the other two weapons.
    /// </summary>
    public GameObject PhysicsFireObject;
    public Transform PhysicsFireObjectPosition;
    public float Power;
    public float Damage;
    public float Accuracy;
    public float ShootRange;
    /// <summary>
    /// Defaults to one; the example never changes it.
    /// </summary>
    public int BulletPerShot = 1;
    public AudioClip ShootSound;
    public AudioClip NoBulletsSound;
    public GameObject MuzzleFlash;
    public Transform MuzzleFlashPosition;
    public GameObject Capsule;
    public Transform CapsulePosition;
    public float CapsuleForce;
    public TPSA_FireType.Type FireType;
    public TPSA_BulletType.Type BulletType;
}
