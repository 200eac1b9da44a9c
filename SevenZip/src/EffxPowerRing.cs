/*
 * Ring effect placed on a body anchor. Explow plays its particles and then calls Delete straight
 * away, which passes 2f to the base overload.
 */
using UnityEngine;
public class EffxPowerRing : Effx {
	public ParticleSystem PS;
	public string GemName = string.Empty;
	public override void Explow() {
		PS.Play(true);
		this.Delete();
	}
	public override void ActionOn(Monster SHELL) {
		transform.parent = SHELL.CHARFRAME.BodyAnchor;
		transform.position = SHELL.CHARFRAME.BodyAnchor.position;
	}
	public override void Delete() {
		Delete(2f);
	}
}
