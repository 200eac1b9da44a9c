/*
 * Run calls CmdReady and Next; the launch and hit stages spawn nothing, so OnTrigger only forwards
 * to CurrentDt.OnTrigger.
 */
using UnityEngine;
using System.Collections.Generic;

public class skSleep : sk {
	public GameObject TxBody;
	public GameObject TxHit;

	private List<Vector3> TxLaunchAnchor = new List<Vector3>();

	public override void Run(){
		GetLaunchAnchor ();
		CmdReady ();
		Next ();
	}

	private void GetLaunchAnchor(){
	}

	private void LaunchBody(){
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
