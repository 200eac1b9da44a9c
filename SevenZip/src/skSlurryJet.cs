/*
 * Spawns a jet body at each secondary target's StepAnchor when LaunchTrigger fires; Run records
 * the anchors and OnTrigger forwards to CurrentDt.OnTrigger.
 */
using UnityEngine;
using System.Collections.Generic;

public class skSlurryJet : sk {
	public GameObject TxBody;
	public GameObject TxHit;

	private List<Vector3> TxLaunchAnchor = new List<Vector3>();

	public override void Run(){
		GetLaunchAnchor ();
		CmdReady ();
		Next ();
	}

	private void GetLaunchAnchor(){
		// Clearing first keeps one entry per current secondary target; with none, LaunchBody
		// spawns nothing.
		TxLaunchAnchor.Clear ();
		for (int i = 0; i < CurrentDt.SecondryTarget.Count; i++) {
			TxLaunchAnchor.Add (CurrentDt.SecondryTarget[i].SHELL.CHARFRAME.StepAnchor.position);
		}
	}

	private void LaunchBody(){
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
