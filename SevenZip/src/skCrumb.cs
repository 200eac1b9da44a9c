/*
 * Launches one TxGhostHand from the caster's HeadUp point toward the primary target's body anchor,
 * with both points stored in Run. OnTrigger spawns no hit effect, calls Camera3D.Ins.Shock and
 * forwards to CurrentDt.OnTrigger.
 */
using UnityEngine;

public class skCrumb : sk
{
	public GameObject TxBody;
	public GameObject TxHit;
	/// <summary>
	/// Holds the hand from the latest launch, and each LaunchTrigger replaces it.
	/// </summary>
	private TxGhostHand Hand;
	private Vector3 StartAnchor = Vector3.zero;
	private Vector3 TxLaunchAnchor = Vector3.zero;

	public skCrumb()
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
		this.StartAnchor = this.CurrentDt.SKCaster.SHELL.CHARFRAME.HeadUp.position;
	}

	private void GetLaunchAnchor()
	{
		this.TxLaunchAnchor = this.CurrentDt.PrimaryTarget.SHELL.CHARFRAME.BodyAnchor.position;
	}

	private void LaunchBody()
	{
		GameObject body = (GameObject)GameObject.Instantiate(this.TxBody);
		body.SetActive(false);			
		body.transform.position = this.StartAnchor;
		body.transform.rotation = this.CurrentDt.SKCaster.SHELL.transform.rotation;
		this.Hand = body.GetComponent<TxGhostHand>();
		// Launch gets its two points while the instance is still inactive, before SetActive(true)
		// turns it back on.
		this.Hand.Launch(this.StartAnchor, this.TxLaunchAnchor);
		body.SetActive(true);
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
		Camera3D.Ins.Shock();
		this.CurrentDt.OnTrigger();
	}
}
