/*
 * Swaps a monster's look for this object. ActionOn puts the effect at the monster's body frame
 * origin, spawns smoke there, hides the monster's body and plays the scale tween. Delete shows the
 * body again and destroys this object.
 */
using UnityEngine;
public class EffxRoot : Effx {
	public GameObject MorphSmoke;
	public TweenScale Scaler;
	Monster CurrentMon; 
	
	public override void ActionOn(Monster SHELL) {
		transform.parent = SHELL.BODYFRAME.transform;
		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.identity;	
		ShowSmoke();
		CurrentMon = SHELL;	
		SHELL.BODY.Hide();
		Scaler.Play(true);
	}
	
	void ShowSmoke() {
		// The smoke copy is disabled while placed so it is enabled already at this effect's
		// position.
		var SmokeIns = HxSingleton<GemManager>.Ins.Make("MorphSmoke");
		SmokeIns.SetActive(false);
		SmokeIns.transform.position = this.transform.position;
		SmokeIns.SetActive(true);
	}
		
	public override void Explow() {
		Debug.Log("已经是大叔了!!!");	
	}
	
	public override void Delete() {
		// Relies on ActionOn having stored CurrentMon; this undoes its Hide.
		CurrentMon.BODY.Show();
		if (null != this.gameObject) {
			Destroy(this.gameObject);
		}
	}
}
