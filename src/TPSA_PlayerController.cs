/*
 * Holds the player's camera, inventory, aim and arm settings, state flags and weapon id;
 * GetStartingVelocity returns the camera's forward direction times LaunchSpeed, 15 by default.
 */
using UnityEngine;

public class TPSA_PlayerController : MonoBehaviour
{
    public TPSA_PlayerCamera PCamera;
    public TPSA_PlayerInventory PInventory;
    public TPSA_AimController AimController;
    public TPSA_IKArmSolver IKArmSolverLeft;
    public bool IsAimed;
    public bool IsDead;
    public int WeaponId;
    public float LaunchSpeed = 15;

    public Vector3 GetStartingVelocity()
    {
        return PCamera.CameraObject.transform.forward * LaunchSpeed;
    }
}
