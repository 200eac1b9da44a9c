/*
 * Head-anchored effect whose Explow does nothing and whose Delete destroys the object after 1
 * second.
 */
using UnityEngine;
public class EffxSleep : Effx {
	public override void Explow() {
		
	}
	public override void ActionOn(Monster SHELL) {
		transform.parent = SHELL.CHARFRAME.HeadUp;
		transform.position = SHELL.CHARFRAME.HeadUp.position;
	}
	public override void Delete() {
		Destroy(this.gameObject, 1f);
	}
}
