/*
 * Handles a skill's visuals against several targets. Run records the caster's launch point and
 * each secondary target's body position, then calls CmdReady and Next. LaunchTrigger spawns one
 * body at the caster. OnTrigger puts a TxHit instance on every recorded target, then forwards to
 * CurrentDt.OnTrigger.
 */
using UnityEngine;
using System.Collections.Generic;

public class skBubbleLight : sk
{
	public GameObject TxBody;
	public GameObject TxHit;
	private Vector3 TxStartAnchor = Vector3.zero;
	private List<Vector3> TxLaunchAnchor = new List<Vector3>();

	public skBubbleLight()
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
		this.TxStartAnchor = this.CurrentDt.SKCaster.SHELL.CHARFRAME.LaunchAnchor.position;
	}

	private void GetLaunchAnchor()
	{
		this.TxLaunchAnchor.Clear();
		for (int i = 0; i < this.CurrentDt.SecondryTarget.Count; i++) 
		{
			TxLaunchAnchor.Add(this.CurrentDt.SecondryTarget[i].SHELL.CHARFRAME.BodyAnchor.position);
		}
	}

	private void TxExplow()
	{
		for (int i = 0; i < this.TxLaunchAnchor.Count; i++) 
		{
			GameObject explode = (GameObject)GameObject.Instantiate(this.TxHit);
			// Turning the instance off, moving it and turning it on again makes its OnEnable run
			// again once it stands at the target spot.
			explode.SetActive(false);			
			explode.transform.position = this.TxLaunchAnchor[i];
			explode.SetActive(true);
		}
	}

	private void LaunchBody()
	{
		GameObject body = (GameObject)GameObject.Instantiate(this.TxBody);
		body.SetActive(false);
		body.transform.position = this.CurrentDt.SKCaster.SHELL.CHARFRAME.LaunchAnchor.position;
		// The position is read live at launch. The rotation copies the caster's shell, so the body
		// faces the same way.
		body.transform.rotation = this.CurrentDt.SKCaster.SHELL.transform.rotation;
		body.SetActive(true);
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
