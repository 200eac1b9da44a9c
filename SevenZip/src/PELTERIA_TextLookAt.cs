/*
 * Turns the object each frame to face a fixed world direction tilted downward.
 */
using UnityEngine;

public class PELTERIA_TextLookAt : MonoBehaviour
{
    void Start()
    {

    }

    void LateUpdate()
    {
        transform.LookAt(transform.position + new Vector3(0, -0.5f, 1));
    }
}
