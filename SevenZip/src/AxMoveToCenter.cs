/*
 * Moves the monster to a point just in front of its battle anchor's Center, but only while the
 * logic frame has a primary target. hasTarget is read before ConfirmTarget, which computes ToPos
 * or, when there is no target, calls Next. The mover advances each LateUpdate and reports arrival
 * to Msg_MoveOver, which calls ActionOver.
 */
using UnityEngine;
public class AxMoveToCenter : Ax {
	public Transform Target;
	public MOVE    Mover;
	public float   Out = 1;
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
			Debug.Log("AxMoveToFront");
			InitMover();
			bool hasTarget = null != MainFrame.LogicFrame.PrimaryTarget;
			ConfirmTarget();
			if (!hasTarget)
			{
				return;
			}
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
			if (null != MainFrame.LogicFrame.PrimaryTarget)
			{
				Target = MainFrame.SHELL.BATTLEANCHOR.Center;
				// With Center at the origin facing +Z and Out 1, ToPos is (0, 0, 1).
				ToPos = Target.position + Target.forward * Out;
			}
			else
			{
				// Go then returns without starting the move.
				Next();
			}
		}
		void StartMove()
		{
			Mover.MoveTo(ToPos);
			Mover.ActionOverCall.TempLink(Msg_MoveOver);
		}
		void Msg_MoveOver()
		{
			ActionOver();
		}
}
