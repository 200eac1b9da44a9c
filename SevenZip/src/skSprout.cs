/*
 * Sends a sprout along a tracked path from the caster's LaunchAnchor to the primary target's
 * BodyAnchor, then on trigger creates a hit object at that target point.
 */
using UnityEngine;

public class skSprout : sk {
	public GameObject TxBody;
	public GameObject TxHit;

	private TrackMovement Launcher;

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
		GameObject _proj;
		_proj = (GameObject)Instantiate (TxBody);
		_proj.SetActive (false);

		_proj.transform.position = CurrentDt.SKCaster.SHELL.CHARFRAME.LaunchAnchor.position;
		Launcher = _proj.GetComponent<TrackMovement> ();
		// Called before SetActive(true), while the clone is inactive, using the target point
		// stored in Run.
		Launcher.Launch (TxLaunchAnchor);

		_proj.SetActive (true);

	}

	private void TxExplow(){
		GameObject _hit;
		// There is no SetActive toggle here: the clone keeps the prefab's active state and is
		// moved after it is created.
		_hit = (GameObject)Instantiate (TxHit);


		_hit.transform.position = TxLaunchAnchor;
	}

	public override void LaunchTrigger(){

		LaunchBody ();
	}

	public override void OnTrigger(){
		TxExplow ();
		CurrentDt.OnTrigger ();
	}
}
