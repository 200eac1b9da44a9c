/*
 * Static-batches the meshes under this object once at Start.
 */
using UnityEngine;

public class StaticObjBatchingCombin : MonoBehaviour
{
    void Start()
    {
        StaticBatchingUtility.Combine(this.gameObject);
    }

}
