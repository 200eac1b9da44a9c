/*
 * Shell effect that sits on a monster's body anchor. On Explow it plays its particles and spawns a
 * dispel copy on the head of the monster reached through CurrentEff.from.CurrentDamage.From.
 */
using UnityEngine;
public class EffxMagicShell : Effx {
	public ParticleSystem PS;
	public GameObject TxDispel;
	public override void Explow() {
		PS.Play(true);
		var DispelIns = GameObject.Instantiate(TxDispel) as GameObject;
		// Parent first, then the world position, so the copy ends up at the head anchor with zero
		// local offset.
		DispelIns.transform.parent = CurrentEff.from.CurrentDamage.From.SHELL.CHARFRAME.HeadUp;
		DispelIns.transform.position = CurrentEff.from.CurrentDamage.From.SHELL.CHARFRAME.HeadUp.position;
	}
	public override void ActionOn(Monster SHELL) {
		transform.parent = SHELL.CHARFRAME.BodyAnchor;
		transform.position = SHELL.CHARFRAME.BodyAnchor.position;
	}
	public override void Delete() {
		Delete(1f);
	}
}
