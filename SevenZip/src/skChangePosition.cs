/*
 * Spawns a body at each secondary target's BOARD position. Run stores those positions and
 * LaunchTrigger spawns one body per entry. OnTrigger calls ShellTo on every target's shell, then
 * forwards to CurrentDt.OnTrigger.
 */
using UnityEngine;
using System.Collections.Generic;

public class skChangePosition : sk
{
	public GameObject TxBody;
	private List<Vector3> TxLaunchAnchor = new List<Vector3>();

	public skChangePosition()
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
		// Like the other skills the list is cleared, so a reused instance holds only
		// the positions of the current cast.
		this.TxLaunchAnchor.Clear();
		for (int i = 0; i < this.CurrentDt.SecondryTarget.Count; i++) 
		{
			this.TxLaunchAnchor.Add(this.CurrentDt.SecondryTarget[i].BOARD.transform.position);
		}
	}

	private void LaunchBody()
	{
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
		for (int i = 0; i < this.CurrentDt.SecondryTarget.Count; i++) 
		{
			// The BOARD position is read again here instead of being taken from the stored list,
			// so it reflects the board as it stands when the trigger fires.
			this.CurrentDt.SecondryTarget[i].SHELL.ShellTo(this.CurrentDt.SecondryTarget[i].BOARD.transform.position);
		}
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
