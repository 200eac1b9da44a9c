/*
 * Sends a blade along a tracked path from the caster's LaunchAnchor to the primary target's
 * BodyAnchor, then places a hit at that same point on trigger. Run fixes both points.
 */
using UnityEngine;

public class skSaberBlade : sk {
	public GameObject TxBody;
	public GameObject TxHit;

	private Vector3 TxStartAnchor = Vector3.zero;
	private Vector3 TxLaunchAnchor = Vector3.zero;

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
		TxLaunchAnchor = CurrentDt.PrimaryTarget.SHELL.CHARFRAME.BodyAnchor.position;
	}

	private void LaunchBody(){
		TrackMovement _projBody;
		GameObject _proj;
		_proj = (GameObject)Instantiate (TxBody);
		_proj.SetActive (false);

		_proj.transform.position = TxStartAnchor;
		_projBody = _proj.GetComponent<TrackMovement> ();

		_proj.SetActive (true);

		// Launch receives the snapshot from Run and is called after activation, so the
		// TrackMovement component is already enabled.
		_projBody.Launch (TxLaunchAnchor);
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
