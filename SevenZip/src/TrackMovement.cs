using UnityEngine;

/// <summary>
/// Flies a skill body to a point (Launch) or after a moving anchor (Go), facing its way, at Speed;
/// CallBack fires on arrival. With TRoot set (the caster), the flight starts from TRoot.
/// </summary>
public class TrackMovement : MonoBehaviour
{
    public Transform TRoot;
    public Transform Anchor;
    public float Speed = 60f;
    public Evn CallBack = new Evn();
    private Transform Follow;
    private Vector3 To;
    private bool Flying;

    public void Launch(Vector3 pos)
    {
        Follow = null;
        Fly(pos);
    }

    public void Go(Transform anchor)
    {
        Follow = anchor;
        Fly(anchor.position);
    }

    void Fly(Vector3 pos)
    {
        if (TRoot != null)
        {
            transform.position = TRoot.position;
        }
        To = pos;
        Flying = true;
    }

    void Update()
    {
        if (!Flying)
        {
            return;
        }
        if (Follow != null)
        {
            To = Follow.position;
        }
        Vector3 way = To - transform.position;
        if (way != Vector3.zero)
        {
            transform.rotation = Quaternion.LookRotation(way);
        }
        transform.position = Vector3.MoveTowards(transform.position, To, Speed * Time.deltaTime);
        if (transform.position == To)
        {
            Flying = false;
            CallBack.Go();
        }
    }
}
