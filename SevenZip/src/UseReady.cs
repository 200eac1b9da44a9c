/*
 * Only destroys its own game object when Delete is called.
 */
using UnityEngine;

public class UseReady : MonoBehaviour
{
    public void Delete()
    {
        Destroy(this.gameObject);
    }
}
