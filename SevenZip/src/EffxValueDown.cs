/*
 * Effect placed at a monster's HeadUp anchor; Delete uses the base class's version unchanged.
 */
using UnityEngine;

public class EffxValueDown : Effx {
	
	public override void ActionOn(Monster SHELL) {
		transform.parent = SHELL.CHARFRAME.HeadUp;
		transform.position = SHELL.CHARFRAME.HeadUp.position;
	}
	
	
	public override void Delete() {
		base.Delete();
	}
}
