/*
 * Captures nothing and spawns nothing. Run goes straight to CmdReady and Next, and OnTrigger only
 * forwards to CurrentDt.OnTrigger.
 */
using UnityEngine;

public class skFence : sk
{
	public GameObject TxBody;
	public GameObject TxHit;
	private Vector3 TxLaunchAnchor = Vector3.zero;

	public skFence()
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
	}

	private void LaunchBody()
	{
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
