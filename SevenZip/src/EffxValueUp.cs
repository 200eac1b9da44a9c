/*
 * Head-anchored effect like the others, except that a null SHELL leaves it where it is.
 */
using UnityEngine;
public class EffxValueUp : Effx {
	public override void ActionOn(Monster SHELL) {
		if (null != SHELL) {
			transform.parent = SHELL.CHARFRAME.HeadUp;
			transform.position = SHELL.CHARFRAME.HeadUp.position;
		}
	}
	
	public override void Delete() {
		base.Delete();
	}
}
