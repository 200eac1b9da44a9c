/*
 * Sends a body from the caster to the primary target. Run stores both body-anchor positions.
 * LaunchTrigger spawns the body on the caster and starts its TrackMovement toward the target.
 * OnTrigger puts a hit at the stored target point, calls Camera3D.Ins.Shock and forwards to
 * CurrentDt.OnTrigger.
 */
using UnityEngine;

public class skFishJump : sk
{
	public GameObject TxBody;
	public GameObject TxHit;
	private Vector3 TxStartAnchor = Vector3.zero;
	private Vector3 TxLaunchAnchor = Vector3.zero;

	public skFishJump()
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
		this.TxStartAnchor = this.CurrentDt.SKCaster.SHELL.CHARFRAME.BodyAnchor.position;
	}

	private void GetLaunchAnchor()
	{
		this.TxLaunchAnchor = this.CurrentDt.PrimaryTarget.SHELL.CHARFRAME.BodyAnchor.position;
	}

	private void LaunchBody()
	{
		TrackMovement track = null;
		GameObject body = (GameObject)GameObject.Instantiate(this.TxBody);
		body.SetActive(false);
		body.transform.parent = this.CurrentDt.SKCaster.SHELL.CHARFRAME.BodyAnchor.transform;
		body.transform.localPosition = Vector3.zero;
		body.transform.position = this.TxStartAnchor;
		body.SetActive(true);
		
		track = body.GetComponent<TrackMovement>();
		// TRoot is set to the caster's shell before Launch is called, so the component already
		// holds it when the launch starts.
		track.TRoot = this.CurrentDt.SKCaster.SHELL.transform;
		track.Launch(this.TxLaunchAnchor);
	}

	private void TxExplow()
	{
		GameObject explode = (GameObject)GameObject.Instantiate(this.TxHit);
		explode.SetActive(false);			
		explode.transform.position = this.TxLaunchAnchor;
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
