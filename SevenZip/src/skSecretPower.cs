/*
 * Spawns a body at the caster area's Center while the LandController singleton is hidden, and
 * shows the land again on trigger.
 */
using UnityEngine;

public class skSecretPower : sk {
	public GameObject TxBody;
	public GameObject TxHit;
	
	private Vector3 TxLaunchAnchor = Vector3.zero;
	
	public override void Run(){
		GetLaunchAnchor ();
		CmdReady ();
		Next ();
	}
	
	private void GetLaunchAnchor(){
		TxLaunchAnchor = CurrentDt.SKCaster.CurrentArea.Center.position;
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
		HxSingleMono<LandController>.Ins.Hide ();
		LaunchBody ();
	}
	
	public override void OnTrigger(){
		TxExplow ();
		// Show runs before CurrentDt.OnTrigger, so the land is back before later steps; if
		// OnTrigger is never called, the land stays hidden.
		HxSingleMono<LandController>.Ins.Show ();
		CurrentDt.OnTrigger ();
	}
}
