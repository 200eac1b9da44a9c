/*
 * Walks a character to a point with a forward mover, playing Run while it moves and Idle_1 on
 * arrival, but only when the animation holds that clip.
 */
using UnityEngine;

public class Catcher : MonoBehaviour {
    public Animation mAnimation;
    public ForwardMoveComponent Mover = new ForwardMoveComponent();
	
	// Update is called once per frame
	void Update () {
        Mover.Update();
	}
    public void MoveTo(Vector3 Pos)
    {
        mAnimation.Play("Run");
        Mover.WhenOverCall.TempLink(MoveOver);
        Mover.MoveTo(transform, Pos, 30.0f);
    }
    void MoveOver()
    {
        if(null == mAnimation.GetClip("Idle_1")) return;
        mAnimation.Play("Idle_1");
    }
}
