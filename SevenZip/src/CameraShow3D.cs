using UnityEngine;

/// <summary>
/// Fixed shots for the capture show: ReadShot puts the camera on one.
/// </summary>
public class CameraShow3D : HxSingleMono<CameraShow3D>
{
    public Camera MyCamera;
    public Transform[] Shot;

    public void ReadShot(int index)
    {
        MyCamera.transform.position = Shot[index].position;
        MyCamera.transform.rotation = Shot[index].rotation;
        MyCamera.enabled = true;
    }
}
