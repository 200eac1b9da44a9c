/*
 * Shows an animated notice, then after one second enables its click collider and prompt. A click
 * passes the triggered message id to GameUI_GameGodAttack, clears ServerInfect's Trigger flag,
 * opens the god main UI in trigger mode and destroys this notice.
 */
using UnityEngine;

public class GameUI_GameGodTrigger : GameUI {
	public static GameUI_GameGodTrigger Ins;
	
	
	public Collider Next_Collider;
	public GameObject ob_ClickFont;
	
	bool CanClick;
	
	public override void Init ()
	{
		Next_Collider.enabled = false;
		ob_ClickFont.SetActive (false);
		CanClick = false;
	}
	
	public override void CloseUI (GameUIType type)
	{
		ob_ClickFont = null;
		Destroy (this.gameObject);
	}
	
	void Awake ()
	{
		Ins = this;
		Init ();
		PlayerUIAnimation ();
	}
	
	void Start ()
	{
		// Invoke finds OpenClickCollider by name, so renaming that method breaks the delay.
		Invoke ("OpenClickCollider", 1);
	}
	
	void OpenClickCollider ()
	{
		Next_Collider.enabled = true;
		ob_ClickFont.SetActive (true);
		CanClick = true;
	}
	
	public void ClickGotoGodMainUI ()
	{
		if (CanClick) {
			GameUI_GameGodAttack.MessageId = ServerInfect.Instance.triggerInfect.messageId;
			
			ServerInfect.Instance.Trigger = false;
			GameUI_Con_GodMain.Ins.OpenTrigger = true;
			GameUI_Con_GodMain.Ins.InstanceUIObj ();
			CloseUI (GameUIType.NONE);
		}
	}

}
