/*
 * Spawns one body at the caster's CurrentArea.TargetCenter, a position taken when Run executes. On
 * trigger it only forwards to CurrentDt.OnTrigger, because TxExplow spawns nothing.
 */
using UnityEngine;

public class skDizzyDance : sk
{
	public GameObject TxBody;
	public GameObject TxHit;
	private Vector3 TxLaunchAnchor = Vector3.zero;

	public skDizzyDance()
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
		// Turning the instance back on after the move makes OnEnable run again at the final spot.
		body.SetActive(false);			
		body.transform.position = this.TxLaunchAnchor;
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
		this.CurrentDt.OnTrigger();
	}
}
