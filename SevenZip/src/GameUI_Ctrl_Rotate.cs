/*
 * Spins the object about its z axis at speed degrees per second.
 */
using UnityEngine;

public class GameUI_Ctrl_Rotate : MonoBehaviour 
{
    public float speed;

    private void Update()
    {
        transform.Rotate(new Vector3(0, 0, speed * Time.deltaTime));
    }
}
