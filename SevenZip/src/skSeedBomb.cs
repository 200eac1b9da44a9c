/*
 * Lobs a seed from the caster's LaunchAnchor to the primary target's StepAnchor, then on trigger
 * places a hit there and shakes the camera. Run fixes the target point before LaunchTrigger uses
 * it.
 */
using UnityEngine;

public class skSeedBomb : sk {
	public GameObject TxBody;
	public GameObject TxHit;

	/// <summary>
	/// Holds the TrackMovement of the most recently launched seed; each launch overwrites it.
	/// </summary>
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
		TxLaunchAnchor = CurrentDt.PrimaryTarget.SHELL.CHARFRAME.StepAnchor.position;
	}

	private void LaunchBody(){
		GameObject _proj;
		_proj = (GameObject)Instantiate (TxBody);
		_proj.SetActive (false);

		_proj.transform.position = CurrentDt.SKCaster.SHELL.CHARFRAME.LaunchAnchor.position;
		Launcher = _proj.GetComponent<TrackMovement> ();
		// Launch is called while the clone is still inactive, before SetActive(true).
		Launcher.Launch (TxLaunchAnchor);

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
		HxSingleMono<Camera3D>.Ins.Shock ();

		CurrentDt.OnTrigger ();
	}
}
