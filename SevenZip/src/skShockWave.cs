/*
 * Sends one TxShock body per secondary target from the caster's StepAnchor toward that target's
 * StepAnchor, then on trigger places a hit at each target. Run must come first, because it fills
 * the list that both loops walk.
 */
using UnityEngine;
using System.Collections.Generic;

public class skShockWave : sk {
	public GameObject TxBody;
	public GameObject TxHit;

	private Vector3 TxStartAnchor = Vector3.zero;
	private List<Vector3> TxLaunchAnchor = new List<Vector3>();

	public override void Run(){
		GetStartAnchor ();
		GetLaunchAnchor ();
		CmdReady ();
		Next ();
	}

	private void GetStartAnchor(){
		TxStartAnchor = CurrentDt.SKCaster.SHELL.CHARFRAME.StepAnchor.position;
	}

	private void GetLaunchAnchor(){
		TxLaunchAnchor.Clear ();
		for (int i = 0; i < CurrentDt.SecondryTarget.Count; i++) {
			TxLaunchAnchor.Add (CurrentDt.SecondryTarget[i].SHELL.CHARFRAME.StepAnchor.position);
		}
	}

	private void LaunchBody(){

		TxShock _projBody = null;

		// Every shock starts at the same point; for example, two targets give two bodies launched
		// to two different anchors.
		for (int i = 0; i < TxLaunchAnchor.Count; i++) {
			GameObject _proj;
			_proj = (GameObject)Instantiate (TxBody);
			_proj.SetActive (false);

			_proj.transform.position = TxStartAnchor;
			

			_proj.SetActive (true);

			// Launch is called after activation, with the anchor for this iteration.
			_projBody = _proj.GetComponent<TxShock> ();
			_projBody.Launch (TxLaunchAnchor[i]);
		}



	}

	private void TxExplow(){
		for (int i = 0; i < TxLaunchAnchor.Count; i++) {
			GameObject _hit;
			_hit = (GameObject)Instantiate (TxHit);
			_hit.SetActive (false);

			_hit.transform.position = TxLaunchAnchor[i];
			_hit.SetActive (true);
		}
	}

	public override void LaunchTrigger(){

		LaunchBody ();
	}

	public override void OnTrigger(){

		TxExplow ();
		CurrentDt.OnTrigger ();
	}
}
