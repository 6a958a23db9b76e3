/*
 * Holds the aiming character's transform and a right-hand rotation adjustment.
 */
using UnityEngine;

[System.Serializable]
public class TPSA_AimController
{
    public Transform Character;
    public Vector3 RightHandRotationAdjust;
}
