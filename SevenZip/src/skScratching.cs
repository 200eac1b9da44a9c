/*
 * Shows a scratch at each secondary target's HeadUp anchor when LaunchTrigger fires; Run records
 * those points, and OnTrigger forwards to CurrentDt.OnTrigger.
 */
using UnityEngine;
using System.Collections.Generic;

public class skScratching : sk {
	public GameObject TxBody;
	public GameObject TxHit;

	private List<Vector3> TxLaunchAnchor = new List<Vector3>();

	public override void Run(){
		GetLaunchAnchor ();
		CmdReady ();
		Next ();
	}

	private void GetLaunchAnchor(){
		TxLaunchAnchor.Clear ();
		for (int i = 0; i < CurrentDt.SecondryTarget.Count; i++) {
			TxLaunchAnchor.Add (CurrentDt.SecondryTarget[i].SHELL.CHARFRAME.HeadUp.position);
		}
	}

	private void LaunchBody(){
		// Creates one body per anchor recorded in Run; if there were no secondary targets, nothing
		// is spawned.
		for (int i = 0; i < TxLaunchAnchor.Count; i++) {
			GameObject _proj;
			_proj = (GameObject)Instantiate (TxBody);
			_proj.SetActive (false);

			_proj.transform.position = TxLaunchAnchor[i];

			_proj.SetActive (true);
		}
	}

	private void TxExplow(){
	}

	public override void LaunchTrigger(){

		LaunchBody ();
	}

	public override void OnTrigger(){

		TxExplow ();
		CurrentDt.OnTrigger ();
	}
}
