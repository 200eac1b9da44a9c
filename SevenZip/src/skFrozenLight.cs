/*
 * Spawns a TxFrozenBeam at the caster's LaunchAnchor and links it to the primary target's
 * StepAnchor, with both points recorded in Run. OnTrigger only forwards to CurrentDt.OnTrigger.
 */
using UnityEngine;

public class skFrozenLight : sk
{
	public GameObject TxBody;
	public GameObject TxHit;
	private Vector3 TxBridgeAnchor = Vector3.zero;
	private Vector3 TxLaunchAnchor = Vector3.zero;

	public skFrozenLight()
	{
	}

	public override void Run ()
	{
		GetStartAnchor();
		GetLaunchAnchor();
		CmdReady();
		Next();
	}

	private void GetStartAnchor()
	{
		this.TxBridgeAnchor = this.CurrentDt.SKCaster.SHELL.CHARFRAME.LaunchAnchor.position;
	}

	private void GetLaunchAnchor()
	{
		this.TxLaunchAnchor = this.CurrentDt.PrimaryTarget.SHELL.CHARFRAME.StepAnchor.position;
	}

	private void LaunchBody()
	{
		TxFrozenBeam track = null;
		GameObject body = (GameObject)GameObject.Instantiate(this.TxBody);
		body.SetActive(false);
		body.transform.position = this.TxBridgeAnchor;
		body.SetActive(true);
		track = body.GetComponent<TxFrozenBeam>();
		// The link end is set after the beam is active. It uses the target point stored in Run,
		// not a live one.
		track.SetLinkPos(this.TxLaunchAnchor);
	}

	private void TxExplow()
	{
	}

	public override void LaunchTrigger()
	{
		this.LaunchBody();
	}

	public override void OnTrigger()
	{
		this.TxExplow();
		this.CurrentDt.OnTrigger();
	}
}
