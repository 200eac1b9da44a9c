using UnityEngine;

/// <summary>
/// Moves a root straight to a point at a given speed (world units per second), one step per Update;
/// WhenOverCall fires on arrival.
/// </summary>
public class ForwardMoveComponent : COM
{
    public Evn WhenOverCall = new Evn();
    private Vector3 To = Vector3.zero;
    private float Speed;
    private bool Moving;

    public void MoveTo(Transform root, Vector3 pos, float speed)
    {
        TRoot = root;
        To = pos;
        Speed = speed;
        Moving = true;
    }

    public void Update()
    {
        if (!Moving || TRoot == null)
        {
            return;
        }
        TRoot.position = Vector3.MoveTowards(TRoot.position, To, Speed * Time.deltaTime);
        if (TRoot.position == To)
        {
            Moving = false;
            WhenOverCall.Go();
        }
    }
}
