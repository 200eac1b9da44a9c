/*
 * Turns the skill camera to the target when SkillShow is on, then ends through OK queued with
 * Delay; otherwise ends at once.
 */
using UnityEngine;
public class AxSkillFollow : Ax {
	public float Delay = 1f;
	public bool  CanUse = true;

	public override void Go() {
		if (!MainFrame.SkillShow) {
			ActionOver();
			return;
		}
		
		HxSingleMono<SkillArena>.Ins.LookAtTarget();
		EchoSystem.Add(OK, Delay);
	}
	
	public void OK() {
		ActionOver();
	}
}
