/*
 * Effect placed at the HeadUp anchor; Explow plays its particles with children, and Delete passes
 * 1f to the base.
 */
using UnityEngine;
public class EffxTaunt : Effx {
	public ParticleSystem PS;
	public override void Explow() {
		PS.Play(true);
	}
	public override void ActionOn(Monster SHELL) {
		transform.parent = SHELL.CHARFRAME.HeadUp;
		transform.position = SHELL.CHARFRAME.HeadUp.position;
	}
	public override void Delete() {
		Delete(1f);
	}
}
