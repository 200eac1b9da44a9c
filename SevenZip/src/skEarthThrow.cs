/*
 * Sends a body from the caster to the primary target. Run stores both body-anchor positions.
 * LaunchTrigger spawns the body under the caster's body anchor and hands both shells to
 * TxEarthThrow.Launch. OnTrigger spawns a hit at the stored target point, calls Camera3D.Ins.Shock
 * and forwards to CurrentDt.OnTrigger.
 */
using UnityEngine;

public class skEarthThrow : sk
{
	public GameObject TxBody;
	public GameObject TxHit;
	private Vector3 TxStartAnchor = Vector3.zero;
	private Vector3 TxLaunchAnchor = Vector3.zero;

	public skEarthThrow()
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
		TxEarthThrow track = null;
		GameObject body = (GameObject)GameObject.Instantiate(this.TxBody);
		body.SetActive(false);
		body.transform.parent = this.CurrentDt.SKCaster.SHELL.CHARFRAME.BodyAnchor.transform;
		body.transform.localPosition = Vector3.zero;
		body.transform.position = this.TxStartAnchor;
		body.SetActive(true);
		
		track = body.GetComponent<TxEarthThrow>();
		// Launch receives the live shells, not the stored positions. The hit effect still uses the
		// point recorded in Run.
		track.Launch(this.CurrentDt.SKCaster.SHELL, this.CurrentDt.PrimaryTarget.SHELL);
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
