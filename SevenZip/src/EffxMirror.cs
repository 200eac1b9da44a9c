/*
 * Mirror effect attached at the monster's body anchor; Explow plays its particles with children,
 * and Delete passes 1f to the base overload.
 */
using UnityEngine;
public class EffxMirror : Effx {
	public ParticleSystem PS;
	public override void Explow() {
		PS.Play(true);
	}
	public override void ActionOn(Monster SHELL) {
		transform.parent = SHELL.CHARFRAME.BodyAnchor;
		transform.position = SHELL.CHARFRAME.BodyAnchor.position;
	}
	public override void Delete() {
		Delete(1f);
	}
}
