/*
 * Spawns a stare body above each secondary target when LaunchTrigger fires; Run records those
 * points and OnTrigger forwards to CurrentDt.OnTrigger.
 */
using UnityEngine;
using System.Collections.Generic;

public class skStare : sk {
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
			// Lifts each point 10 units above HeadUp: a head at (0, 2, 0) gives (0, 12, 0).
			TxLaunchAnchor.Add (CurrentDt.SecondryTarget[i].SHELL.CHARFRAME.HeadUp.position+Vector3.up*10.0f);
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
