/*
 * When SkillShow is on, ActionOver runs at once and only LookAtMonsterFar waits, queued on
 * EchoSystem with Delay; otherwise the step ends immediately.
 */
using UnityEngine;
public class AxSkillHitReady : Ax {
	public float Delay = 2f;
	public bool  CanUse = true;

	public override void Go() {
		if (!MainFrame.SkillShow) {
			ActionOver();
			return;
		}
		
		EchoSystem.Add(OK, Delay);
		ActionOver();	
	}
	
	public void OK() {
		HxSingleMono<SkillArena>.Ins.LookAtMonsterFar();
	}
}
