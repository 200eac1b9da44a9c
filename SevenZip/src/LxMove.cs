/*
 * Plans a straight move for a Transform and hands out one step per frame. Forward and ForwardFront
 * set direction, distance and speed so that the move lasts time seconds. Calculate returns the
 * next displacement and clears Action once the distance runs out.
 */
using UnityEngine;

public class LxMove
{
	public Transform Current;
	public Transform To;
	public Vector3 Dir;
	public float MoveRange;
    private float ActionTime;
	public float Speed;
	public GameObject Target;
	public bool Action;
	private Vector3 Aix = new Vector3(1, 0, 1);
	void Start ()
	{

	}

	void Update ()
	{
        


	}
	public void Forward(Transform current,Transform to,float offset,float time)
	{
		Action = true;
        Current = current;        
		To = to;
        ActionTime = time;
		Dir = To.position - Current.position;
		// The move stops offset short of the target: 10 units away with offset 2 and time 0.5
		// gives MoveRange 8 and Speed 16.
		MoveRange = Mathf.Abs(Dir.magnitude-offset);
		Speed = MoveRange / time;
        Dir.Normalize();
		// Scaling by (1,0,1) drops the vertical part, so the object turns and moves only in the
		// horizontal plane.
		Dir.Scale(Aix);
		Current.forward = Dir;
	}
	public void ForwardFront(Transform current, Transform to, float offset,float time)
	{
		Action = true;
		Current = current;        
		To = to;
        ActionTime = time;
        Vector3 AxAiX = To.forward * offset;
        Dir = To.position + AxAiX- Current.position;
		MoveRange = Mathf.Abs(Dir.magnitude);
		Speed = MoveRange / time;
		Dir.Normalize();
		Dir.Scale(Aix);
		Current.forward = Dir;
	}
	public void SetDirection(Transform current, Vector3 Dir)
	{
		Current = current;
		Dir.Scale(Aix);
		Current.forward = Dir;
	}
	public Vector3 Calculate()
	{
		float cv = Speed * Time.deltaTime;
		MoveRange -= cv;
		if (MoveRange <= 0)
		{
			// The last step is clipped to the distance left: with 0.3 remaining and cv 0.5,
			// MoveRange becomes -0.2 and the final cv becomes 0.3.
			cv = MoveRange + cv;
			MoveRange = 0;
			Action = false;
		}
		Vector3 ms = cv * Dir;
		return ms;
	}
    public void Pause()
    {
        MoveRange = 0;
    }

}
