/*
 * Wraps the camera object; CameraObject looks its Camera up on each access.
 */
using UnityEngine;

[System.Serializable]
public class TPSA_PlayerCamera
{
    public GameObject MCamera;

    public Camera CameraObject
    {
        get { return MCamera.GetComponent<Camera>(); }
    }
}
