/*
 * Eases TRoot's localScale toward a target with Vector3.SmoothDamp. ScaleTo starts it, and
 * LateUpdate steps it while Act is true. Both moveType values read and write localScale.
 */
using UnityEngine;

public class SmoothScale : MonoBehaviour
{
	
	public enum MoveType
	{
		Local,
		World
	}
	
	public GameObject TRoot;
	public MoveType moveType = MoveType.World;

	public Vector3 CurrentValue=Vector3.zero;
	public Vector3 TargetValue=Vector3.zero;
	/// <summary>
	/// Velocity carried across frames; ScaleTo does not reset it.
	/// </summary>
	public Vector3 V= Vector3.zero;
	
	/// <summary>
	/// Roughly the time in seconds the scale takes to reach its target.
	/// </summary>
	public float ActionTime=1;
	
	public bool Act=false;
	void Start ()
	{

	}
	
	void LateUpdate()
	{
		if (Input.GetKeyDown(KeyCode.D))
		{	
			ScaleTo(new Vector3(1,1,1));
		}
		
		if(Act==true)
		{
			Process();	
		}
	}
	public void Stop()
	{
		Act=false;	
	}
	public void ScaleTo(Vector3 Value)
	{
		Act=true;
		TargetValue=Value;
		GetCurrentValue();
	}
	void GetCurrentValue()
	{
		switch(moveType)
		{
		case MoveType.Local:
			CurrentValue=TRoot.transform.localScale;
			break;
		case MoveType.World:
			CurrentValue=TRoot.transform.localScale;
			break;
		}
	}
	void Process()
	{
		GetCurrentValue();
		Vector3 Pos=Vector3.SmoothDamp(CurrentValue,TargetValue,ref V,ActionTime);
		switch(moveType)
		{
		case MoveType.Local:
			
			// Compares the speed itself, not its square as SmoothMove does, so this stops once the
			// scale changes by at most 0.1 per second.
			if(Mathf.Abs(V.magnitude)<=0.1f)
			{
				Act=false;	
				Pos=TargetValue;
			}

			TRoot.transform.localScale=Pos;
			break;
		case MoveType.World:
			
			if(Mathf.Abs(V.magnitude)<=0.1f)
			{
				Act=false;	
				Pos=TargetValue;
			}
			TRoot.transform.localScale=Pos;
			break;
		}
	}
}
