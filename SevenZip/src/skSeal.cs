/*
 * Run records the primary target's HeadUp anchor and calls CmdReady and Next; launching spawns
 * nothing, and OnTrigger only forwards to CurrentDt.OnTrigger.
 */
using UnityEngine;

public class skSeal : sk {
	public GameObject TxBody;
	public GameObject TxHit;

	private Vector3 TxLaunchAnchor = Vector3.zero;

	public override void Run(){
		GetLaunchAnchor ();
		CmdReady ();
		Next ();
	}

	private void GetLaunchAnchor(){
		TxLaunchAnchor = CurrentDt.PrimaryTarget.SHELL.CHARFRAME.HeadUp.position;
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
