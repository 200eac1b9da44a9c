/*
 * Spawns a rapier body above the caster at its HeadUp anchor, captured in Run; LaunchTrigger
 * creates it and OnTrigger forwards to CurrentDt.OnTrigger.
 */
using UnityEngine;

public class skRapier : sk {
	public GameObject TxBody;
	public GameObject TxHit;

	private Vector3 TxLaunchAnchor = Vector3.zero;

	public override void Run(){
		GetLaunchAnchor ();
		CmdReady ();
		Next ();
	}

	private void GetLaunchAnchor(){
		// Vector3 is a value type, so later movement of the caster does not shift the spawn point.
		TxLaunchAnchor = CurrentDt.SKCaster.SHELL.CHARFRAME.HeadUp.position;
	}

	private void LaunchBody(){

		GameObject _proj;
		_proj = (GameObject)Instantiate (TxBody);
		_proj.SetActive (false);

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
