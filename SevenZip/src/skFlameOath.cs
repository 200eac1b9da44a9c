/*
 * Places one body at each secondary target's StepAnchor. Run records those points, and
 * LaunchTrigger instantiates a body at each of them. OnTrigger forwards straight to
 * CurrentDt.OnTrigger.
 */
using UnityEngine;
using System.Collections.Generic;

public class skFlameOath : sk
{
	public GameObject TxBody;
	public GameObject TxHit;
	private List<Vector3> TxLaunchAnchor = new List<Vector3>();

	public skFlameOath()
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
		for (int i = 0; i < this.TxLaunchAnchor.Count; i++) 
		{
			GameObject body = (GameObject)GameObject.Instantiate(this.TxBody);
			// Turning the body off before the move and on again after it makes OnEnable run again
			// with the body already at its target.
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
