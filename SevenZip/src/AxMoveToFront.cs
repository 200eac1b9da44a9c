/*
 * Moves the monster to a point ahead of the primary target. With a target, Go plays the clip at
 * speed 1, turns the monster toward ToPos and starts the mover. Without one, ConfirmTarget calls
 * Next and Go returns. Arrival, reported through ActionOverCall to Msg_MoveOver, calls ActionOver.
 */
using UnityEngine;
public class AxMoveToFront : Ax {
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
			bool hasTarget = null != MainFrame.LogicFrame.PrimaryTarget;
			ConfirmTarget();
			if (!hasTarget)
			{
				return;
			}
			
			StartAction(1);	
			StartMove();					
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
			if (null != MainFrame.LogicFrame.PrimaryTarget)
			{
				Target = MainFrame.LogicFrame.PrimaryTarget.transform;
				// A target at (10, 0, 0) facing +X with Offset 6 gives ToPos (16, 0, 0).
				ToPos = Target.position + Target.forward * Offset;
			}
			else
			{
				Next();
			}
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
