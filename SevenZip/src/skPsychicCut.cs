/*
 * Shows a cut effect on the primary target. Run snapshots the anchors and then calls CmdReady and
 * Next, LaunchTrigger spawns the body, and OnTrigger ends by calling CurrentDt.OnTrigger.
 */
using UnityEngine;

public class skPsychicCut : sk {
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
		TxPsychicCut _projBody;
		GameObject _proj;
		_proj = (GameObject)Instantiate (TxBody);
		_proj.SetActive (false);

		// Reads the target's BodyAnchor now rather than the value stored in Run, so the cut lands
		// where the target currently stands.
		_proj.transform.position = CurrentDt.PrimaryTarget.SHELL.CHARFRAME.BodyAnchor.position;
		_projBody = _proj.GetComponent<TxPsychicCut> ();

		_proj.SetActive (true);

		// Cut is called only after SetActive(true), so the TxPsychicCut component runs on an
		// active object.
		_projBody.Cut ();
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
