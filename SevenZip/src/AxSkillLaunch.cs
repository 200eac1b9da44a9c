/*
 * With SkillShow on, points the skill camera from self to the monster and ends when OK runs; with
 * it off, ends at once.
 */
using UnityEngine;
public class AxSkillLaunch : Ax {
	public float Delay = 1f;
	public bool  CanUse = true;

	public override void Go() {
		if (!MainFrame.SkillShow) {
			ActionOver();
			return;
		}
		
		HxSingleMono<SkillArena>.Ins.LookAtMonsterFromSelf();
		EchoSystem.Add(OK, Delay);
	}
	
	public void OK() {
		ActionOver();
	}
}
