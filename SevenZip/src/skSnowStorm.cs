/*
 * Spawns a storm body at the caster area's TargetCenter, captured in Run; LaunchTrigger creates it
 * and OnTrigger forwards to CurrentDt.OnTrigger.
 */
using UnityEngine;

public class skSnowStorm : sk {
	public GameObject TxBody;
	public GameObject TxHit;

	private Vector3 TxLaunchAnchor = Vector3.zero;

	public override void Run(){
		GetLaunchAnchor ();
		CmdReady ();
		Next ();
	}

	private void GetLaunchAnchor(){
		TxLaunchAnchor = CurrentDt.SKCaster.CurrentArea.TargetCenter.position;
	}

	private void LaunchBody(){
		GameObject _proj;
		_proj = (GameObject)Instantiate (TxBody);
		_proj.SetActive (false);

		// The clone was deactivated before this move, so its OnEnable runs again at the target
		// centre.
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
