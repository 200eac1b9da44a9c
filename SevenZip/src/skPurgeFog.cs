/*
 * Fires one fog body from the caster's LaunchAnchor with the caster's rotation once LaunchTrigger
 * runs. Run first records the anchors and calls CmdReady and Next, and OnTrigger ends with
 * CurrentDt.OnTrigger.
 */
using UnityEngine;
using System.Collections.Generic;

public class skPurgeFog : sk {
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
		// Cleared first so repeated runs do not pile up old positions; with no secondary targets
		// the list stays empty.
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

		// Position and rotation are read at launch time, so turning the caster between Run and
		// LaunchTrigger changes where the fog goes.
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
