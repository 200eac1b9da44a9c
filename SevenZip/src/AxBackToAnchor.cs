/*
 * Walks the monster back to its STAND transform. Go creates the mover once, reads the stand
 * position, turns to face it, starts the move and plays the clip at speed 1. The mover advances
 * each LateUpdate, and its ActionOverCall, linked to Msg_MoveOver, ends the step through
 * ActionOver.
 */
using UnityEngine;
public class AxBackToAnchor : Ax {
	public Transform Target;
	public MOVE    Mover;
	public float   Offset = 6;
	public float   ActionDelay = 2;
	public Vector3 ToPos = Vector3.zero;
		
		public void LateUpdate()
		{
			if (null != Mover)
			{
				Mover.Progress();
			}
		}
		public override void Go()
		{
			InitMover();
			ConfirmTarget();
			StartMove();
			StartAction(1);	
		}
		void InitMover()
		{
			if (null == Mover)
			{
				Mover = new MOVE( SHELL.transform);
				Mover.DefaultSpeed = 100;	
			}
		}
		public void ConfirmTarget()
		{
			Target = SHELL.STAND.transform;
			ToPos  = Target.position;
		}
		void StartMove()
		{
			SHELL.transform.transform.LookAt( ToPos, Vector3.up);
			Mover.MoveTo(ToPos);
			Mover.ActionOverCall.TempLink(Msg_MoveOver);
		}
		void Msg_MoveOver()
		{
			ActionOver();
		}
}
