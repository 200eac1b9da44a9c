/*
 * Camera step for a close attack: with SkillShow off it ends at once; otherwise it calls
 * NearAttack and ends when OK runs from EchoSystem.
 */
using UnityEngine;
public class AxSkillCloseAttackFocus : Ax {
	public float Delay = 2f;
	public bool  CanUse = true;

	public override void Go() {
		if (!MainFrame.SkillShow) {
			ActionOver();
			return;
		}
		
		HxSingleMono<SkillArena>.Ins.NearAttack();
		EchoSystem.Add(OK, Delay);
	}
	
	public void OK() {
		ActionOver();
	}
}
