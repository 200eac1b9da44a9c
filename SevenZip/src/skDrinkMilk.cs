/*
 * Spawns one body at the caster's HeadUp point, which is recorded when Run executes. On trigger it
 * only forwards to CurrentDt.OnTrigger, with no hit effect.
 */
using UnityEngine;

public class skDrinkMilk : sk
{
	public GameObject TxBody;
	public GameObject TxHit;
	private Vector3 TxLaunchAnchor = Vector3.zero;

	public skDrinkMilk()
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
		this.TxLaunchAnchor = this.CurrentDt.SKCaster.SHELL.CHARFRAME.HeadUp.position;
	}

	private void LaunchBody()
	{
		GameObject body = (GameObject)GameObject.Instantiate(this.TxBody);
		body.SetActive(false);			
		// The stored position is used, so a caster who moves after Run leaves the effect at the
		// old spot.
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
