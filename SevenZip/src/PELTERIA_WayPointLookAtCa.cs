/*
 * Turns the object each frame so its forward matches the assigned camera's forward.
 */
using UnityEngine;

public class PELTERIA_WayPointLookAtCa : MonoBehaviour
{
    public Transform pointCamera;

    void Update()
    {
        Vector3 forward = pointCamera.forward;
        transform.LookAt(transform.position + forward);
    }
}
