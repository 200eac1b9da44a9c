/*
 * Healing effect on the body anchor; Explow plays its particles with children, and Delete is the
 * base version.
 */
using UnityEngine;
public class EffxSlowHeal : Effx {
	public ParticleSystem PS;
	public override void ActionOn(Monster SHELL) {
		transform.parent   = SHELL.CHARFRAME.BodyAnchor;
		transform.position = SHELL.CHARFRAME.BodyAnchor.position;
	}
	public override void Explow() {
		PS.Play(true);
	}
	public override void Delete() {
		base.Delete();
	}
}
