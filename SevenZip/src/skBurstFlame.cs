/*
 * Drops one body at the caster's CurrentArea.TargetCenter, a position taken when Run executes. On
 * trigger it spawns a TxHit at the caster's TargetArea, calls Camera3D.Ins.Shock and forwards to
 * CurrentDt.OnTrigger.
 */
using UnityEngine;

public class skBurstFlame : sk
{
	public GameObject TxBody;
	public GameObject TxHit;
	private Vector3 TxLaunchAnchor = Vector3.zero;

	public skBurstFlame()
	{
	}

	public override void Run ()
	{
		GetLaunchAnchor();
		CmdReady();
		Next();
	}

	private void GetLaunchAnchor()
	{
		this.TxLaunchAnchor = this.CurrentDt.SKCaster.CurrentArea.TargetCenter.position;
	}

	private void LaunchBody()
	{
		GameObject body = (GameObject)GameObject.Instantiate(this.TxBody);
		body.SetActive(false);			
		body.transform.position = this.TxLaunchAnchor;
		body.SetActive(true);
	}

	private void TxExplow()
	{
		GameObject explode = (GameObject)GameObject.Instantiate(this.TxHit);
		explode.SetActive(false);			
		// Unlike the body's spot, this position is read live when OnTrigger fires and is not
		// stored in Run.
		explode.transform.position = this.CurrentDt.SKCaster.TargetArea.transform.position;
		explode.SetActive(true);
	}

	public override void LaunchTrigger()
	{
		this.LaunchBody();
	}

	public override void OnTrigger()
	{
		this.TxExplow();
		Camera3D.Ins.Shock();
		this.CurrentDt.OnTrigger();
	}
}
