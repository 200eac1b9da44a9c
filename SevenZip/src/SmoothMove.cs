/*
 * Eases TRoot toward a target position with Vector3.SmoothDamp, in local or world space per
 * moveType. Launch sets the target and raises Act; Update then steps once per frame, re-reading
 * the position so outside moves are taken in. The move ends by snapping to the target once the
 * damped speed is low.
 */
using UnityEngine;

public class SmoothMove : MonoBehaviour
{
	public enum MoveType
	{
		Local,
		World
	}
	
	/// <summary>
	/// Must be assigned before Launch, since both position reads go through it.
	/// </summary>
	public GameObject TRoot;
	public MoveType moveType = MoveType.World;

	public Vector3 CurrentPos=Vector3.zero;
	public Vector3 TargetPos=Vector3.zero;
	/// <summary>
	/// Velocity that SmoothDamp carries from frame to frame; Launch does not reset it, so a new
	/// move starts with the old speed.
	/// </summary>
	public Vector3 V= Vector3.zero;
	
	/// <summary>
	/// Roughly the time SmoothDamp takes to reach the target.
	/// </summary>
	public float ActionTime=0.2f;
	
	public bool Act=false;
	void Start ()
	{

	}
	
	void Update ()
	{
		if(Act==true)
		{
			Process();	
		}
	}
	public void Stop()
	{
		Act=false;	
	}
	public Vector3  NowSpeed
	{
		get
		{
			return V;
		}
	}
	public void Launch(Vector3 Pos)
	{
		Act=true;
		TargetPos=Pos;
		GetCurrentPos();
	}
	void GetCurrentPos()
	{
		switch(moveType)
		{
		case MoveType.Local:
			CurrentPos=TRoot.transform.localPosition;
			break;
		case MoveType.World:
			CurrentPos=TRoot.transform.position;
			break;
		}
	}
	void Process()
	{
		GetCurrentPos();
		Vector3 Pos=Vector3.SmoothDamp(CurrentPos,TargetPos,ref V,ActionTime);
		switch(moveType)
		{
		case MoveType.Local:
			
			// A squared speed of 0.1 is about 0.316 units per second; a Launch to the current
			// position leaves V at zero and stops on the first frame.
			if(Mathf.Abs(V.sqrMagnitude)<=0.1f)
			{
				Act=false;	
				Pos=TargetPos;
			}

			TRoot.transform.localPosition=Pos;
			break;
		case MoveType.World:
			
			if(Mathf.Abs(V.sqrMagnitude)<=0.1f)
			{
				Act=false;	
				Pos=TargetPos;
			}
			TRoot.transform.position=Pos;
			break;
		}
	}
}
