/*
 * Raycasts each left-click from the main camera and uses the hit point as the destination of the
 * player's NavMeshAgent.
 */
using UnityEngine;

public class MouseClick : MonoBehaviour
{
    public Camera camera2D;
    public NavMeshAgent navMeshAgent;
    public Transform marker;

    public Transform OrginPos;
    public Transform TargetPos;
    public Transform[] TargetPoint;
    private int index;


    void Start()
    {

    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay( Input.mousePosition );
            if (Physics.Raycast(ray.origin, ray.direction, out hit))
            {
                Vector3 hitPoint = hit.point;
                // The destination sits one unit above the hit point. Clicks that hit no collider
                // are ignored.
                Vector3 vecEND = hitPoint + new Vector3(0, 1, 0);
                PlayerNav.Instance.agent.SetDestination(vecEND);
            }
        }

    }
}
