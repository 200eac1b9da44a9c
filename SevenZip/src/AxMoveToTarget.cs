/*
 * Slides the monster toward WayAnchor by per-frame steps from LxMove. Go stops if WayAnchor is
 * unset. Otherwise it sets up the mover, plays the clip at speed 1 / ActionDelay and starts the
 * Action coroutine, which calls ActionOver after the first zero step.
 */
using System.Collections;
using UnityEngine;
public class AxMoveToTarget : Ax {
	public enum MoveType
	{
		Offset,
		
	}
	public Transform WayAnchor;
	public LxMove Mover = new LxMove();
	public float Offset =100;
	public float  ActionDelay = 2;
	
		public override void Go()
		{
			Debug.Log("AxMoveToTarget");
			CheckWayAnchor();
			if (null == WayAnchor)
			{
				return;
			}
			CheckMoveRange();
			StartAction(1 / ActionDelay);
			StartCoroutine(Action());	
		}
		public void CheckWayAnchor()
		{
			if (null == WayAnchor)
			{ 
				// Break ends the sequence; Go checks WayAnchor again and returns.
				Break();
				return;
			}
		}
		public void CheckMoveRange()
		{
			var A = SHELL.transform;
			var B = WayAnchor;
			Mover.Forward(A,  B, Offset, ActionDelay); 
			// Forward still gets the unclamped value; the clamp keeps 1 / ActionDelay finite in
			// Go, so 0 becomes 0.1 and speed 10.
			if (ActionDelay <= 0)
			{
				ActionDelay = 0.1f;
			}
		}
		IEnumerator Action()
		{
			bool Act = true;
			while(Act) 
			{
				var Delta = Mover.Calculate();
				if (Vector3.zero == Delta)
				{
					Act = false;
				}
				SHELL.transform.position += Delta;
				yield return true;			
			}		
			ActionOver();
		}
}
