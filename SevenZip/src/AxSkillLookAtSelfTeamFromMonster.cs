/*
 * With SkillShow on, calls LookAtSelfTeamFromMonster and ends when OK runs from EchoSystem; with
 * it off, ends at once.
 */
using UnityEngine;
public class AxSkillLookAtSelfTeamFromMonster : Ax {
	public float Delay = 1f;
	public bool  CanUse = true;

	public override void Go() {
		if (!MainFrame.SkillShow) {
			ActionOver();
			return;
		}
		
		HxSingleMono<SkillArena>.Ins.LookAtSelfTeamFromMonster();
		EchoSystem.Add(OK, Delay);
	}
	
	public void OK() {
		ActionOver();
	}
}
