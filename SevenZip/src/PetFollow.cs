/*
 * Each frame steers this object's NavMeshAgent toward a point offset by (8, 0, -2) from the follow
 * target.
 */
using UnityEngine;

public class PetFollow : MonoBehaviour
{
    public GameObject FollowTarget;
    public NavMeshAgent NativeAgent;

    void Awake()
    {
        NativeAgent = this.gameObject.GetComponent<NavMeshAgent>();
    }

    void Update()
    {
        NativeAgent.SetDestination(FollowTarget.transform.position + new Vector3(8, 0, -2));
    }
}
