/*
 * Turns the caster toward the primary target, sends a wave body from the caster's LaunchAnchor,
 * and on trigger drops a hit effect at the target's BodyAnchor. Run must come before LaunchTrigger
 * and OnTrigger, because it sets all the positions they use.
 */
using UnityEngine;

public class skPsychicWave : sk {
	public GameObject TxBody;
	public GameObject TxHit;

	private Vector3 TxStartAnchor = Vector3.zero;
	private Vector3 TxLaunchAnchor = Vector3.zero;

	public override void Run(){
		GetStartAnchor ();
		GetLaunchAnchor ();
		GetDir ();
		CmdReady ();
		Next ();
	}

	private void GetStartAnchor(){
		TxStartAnchor = CurrentDt.SKCaster.SHELL.CHARFRAME.LaunchAnchor.position;
	}

	private void GetLaunchAnchor(){
		TxLaunchAnchor = CurrentDt.PrimaryTarget.SHELL.CHARFRAME.BodyAnchor.position;
	}

	private void GetDir(){
		// Rotates the caster's shell in place toward the target snapshot, keeping the world up
		// axis.
		CurrentDt.SKCaster.SHELL.transform.LookAt (TxLaunchAnchor,Vector3.up);
	}

	private void LaunchBody(){
		GameObject _proj;
		_proj = (GameObject)Instantiate (TxBody);
		_proj.SetActive (false);

		_proj.transform.position = TxStartAnchor;
		// The body faces along the primary target's own forward axis, not along the line from
		// caster to target.
		_proj.transform.forward = CurrentDt.PrimaryTarget.SHELL.transform.forward;

		_proj.SetActive (true);
	}

	private void TxExplow(){
		GameObject _hit;
		_hit = (GameObject)Instantiate (TxHit);
		_hit.SetActive (false);

		_hit.transform.position = TxLaunchAnchor;
		_hit.SetActive (true);
	}

	public override void LaunchTrigger(){

		LaunchBody ();
	}

	public override void OnTrigger(){
		TxExplow ();
		CurrentDt.OnTrigger ();
	}
}
