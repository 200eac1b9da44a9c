/*
 * Sends bodies from the caster to every secondary target. Run stores the caster's launch point and
 * each target's body position. LaunchTrigger spawns one TxDrawHp per target at that shared start
 * and launches it toward that target. OnTrigger only forwards to CurrentDt.OnTrigger.
 */
using UnityEngine;
using System.Collections.Generic;

public class skDrawHpLV1 : sk
{
	public GameObject TxBody;
	public GameObject TxHit;
	private Vector3 TxStartAnchor = Vector3.zero;
	private List<Vector3> TxLaunchAnchor = new List<Vector3>();

	public skDrawHpLV1()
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

	private void LaunchBody()
	{
		TxDrawHp trackM = null;
		for (int i = 0; i < this.TxLaunchAnchor.Count; i++) 
		{
			GameObject body = (GameObject)GameObject.Instantiate(this.TxBody);
			body.SetActive(false);
			body.transform.position = this.TxStartAnchor;
			body.SetActive(true);
			trackM = body.GetComponent<TxDrawHp>();
			// With three targets, three bodies leave the same start point and each one gets a
			// single stored destination. Launch runs after the body is active again.
			trackM.Launch(this.TxLaunchAnchor[i]);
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
