/*
 * Spawns a powder body at the primary target's HeadUp anchor, read in Run; this skill has no hit
 * prefab, and OnTrigger only forwards to CurrentDt.OnTrigger.
 */
using UnityEngine;

public class skSleepPowder : sk {
	public GameObject TxBody;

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

		GameObject _proj;
		_proj = (GameObject)Instantiate (TxBody);
		_proj.SetActive (false);

		// Uses the position stored in Run rather than where the target's head is now.
		_proj.transform.position = TxLaunchAnchor;

		_proj.SetActive (true);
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
