/*
 * Holds the transform the arm solver reaches for.
 */
using UnityEngine;

[System.Serializable]
public class TPSA_IKArmSolver
{
    public Transform Target;
}
