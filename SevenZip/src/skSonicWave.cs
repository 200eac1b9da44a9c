/*
 * Emits one wave body from the caster's LaunchAnchor, facing along the caster's rotation. Run
 * gathers each secondary target's BodyAnchor and calls CmdReady and Next, and OnTrigger forwards
 * to CurrentDt.OnTrigger.
 */
using UnityEngine;
using System.Collections.Generic;

public class skSonicWave : sk {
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
		// Rebuilt from scratch on each run, with one entry per secondary target.
		TxLaunchAnchor.Clear ();
		for (int i = 0; i < CurrentDt.SecondryTarget.Count; i++) {
			TxLaunchAnchor.Add (CurrentDt.SecondryTarget[i].SHELL.CHARFRAME.BodyAnchor.position);
		}
	}

	private void TxExplow(){
	}

	private void LaunchBody(){
		GameObject _proj;
		_proj = (GameObject)Instantiate (TxBody);
		_proj.SetActive (false);

		// Taken live rather than from TxStartAnchor, so the wave leaves from where the caster is
		// at launch.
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
