/*
 * Graph node for waypoint path finding: NextPoints holds the linked nodes, CurrentPosition is the
 * world position, isMove stores an int, and the editor draws a wire sphere of radius 0.05.
 */
using UnityEngine;

/// <summary>
/// 尋徑WayPoint
/// </summary>
public class WayPointBase : MonoBehaviour
{
    public WayPointBase[] NextPoints;
    private int move;
    public WayPointType type;
    public Vector3 CurrentPosition
    {
        get
        {
            return transform.position;
        }
    }

    public int isMove
    {
        set
        {
            move = value;
        }
        get
        {
            return move;
        }
    }

    private void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(transform.position, 0.05f);
    }
}
