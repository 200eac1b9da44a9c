/*
 * Spawns one body at each secondary target's StepAnchor. Run stores every target's position and
 * then calls CmdReady and Next. LaunchTrigger instantiates a body at each stored point. OnTrigger
 * spawns no hit effect and only forwards to CurrentDt.OnTrigger.
 */
using UnityEngine;
using System.Collections.Generic;

public class skBurstBurn : sk
{
	public GameObject TxBody;
	public GameObject TxHit;
	private List<Vector3> TxLaunchAnchor = new List<Vector3>();

	public skBurstBurn()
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
		this.TxLaunchAnchor.Clear();
		for (int i = 0; i < this.CurrentDt.SecondryTarget.Count; i++) 
		{
			TxLaunchAnchor.Add(this.CurrentDt.SecondryTarget[i].SHELL.CHARFRAME.StepAnchor.position);
		}
	}

	private void LaunchBody()
	{
		// Two targets give two bodies, and an empty list spawns none.
		for (int i = 0; i < this.TxLaunchAnchor.Count; i++) 
		{
			GameObject body = (GameObject)GameObject.Instantiate(this.TxBody);
			body.SetActive(false);
			body.transform.position = this.TxLaunchAnchor[i];
			body.SetActive(true);
		}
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
