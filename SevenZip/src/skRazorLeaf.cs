/*
 * Throws one leaf body from the caster's LaunchAnchor along the caster's rotation, then on trigger
 * spawns one hit effect per secondary target. Run must come first, because it fills the target
 * list that TxExplow walks.
 */
using UnityEngine;
using System.Collections.Generic;

public class skRazorLeaf : sk {
	public GameObject TxBody;
	public GameObject TxHit;

	private Vector3 TxStartAnchor = Vector3.zero;
	private List<Vector3> TxLaunchAnchor = new List<Vector3>();

	public override void Run(){
		GetStartAnchor ();
		GetLaunchAnchor ();
		CmdReady ();
		Next ();
	}

	private void GetStartAnchor(){
		TxStartAnchor = CurrentDt.SKCaster.SHELL.CHARFRAME.LaunchAnchor.position;
	}

	private void GetLaunchAnchor(){
		// Cleared on each run so the list holds exactly one BodyAnchor per current secondary
		// target, in list order.
		TxLaunchAnchor.Clear ();
		for (int i = 0; i < CurrentDt.SecondryTarget.Count; i++) {
			TxLaunchAnchor.Add (CurrentDt.SecondryTarget[i].SHELL.CHARFRAME.BodyAnchor.position);
		}
	}

	private void TxExplow(){
		// Spawns one hit per stored anchor: three secondary targets give three clones, and an
		// empty list spawns none.
		for (int i = 0; i < TxLaunchAnchor.Count; i++) {
			GameObject _hit;
			_hit = (GameObject)Instantiate (TxHit);
			_hit.SetActive (false);

			_hit.transform.position = TxLaunchAnchor[i];
			_hit.SetActive (true);
		}
	}

	private void LaunchBody(){
		GameObject _proj;
		_proj = (GameObject)Instantiate (TxBody);
		_proj.SetActive (false);

		_proj.transform.position = CurrentDt.SKCaster.SHELL.CHARFRAME.LaunchAnchor.position;
		_proj.transform.rotation = CurrentDt.SKCaster.SHELL.transform.rotation;

		_proj.SetActive (true);
	}

	public override void LaunchTrigger(){

		LaunchBody ();
	}

	public override void OnTrigger(){

		TxExplow ();

		CurrentDt.OnTrigger ();
	}
}
