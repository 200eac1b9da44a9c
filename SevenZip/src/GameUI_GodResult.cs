/*
 * Battle result panel, hidden on Start and shown by Init with the rank, prestige gained and
 * damage. Closing it chooses the next screen. After a win, the god main UI opens on the monster
 * list; for the player's own message, the invite-friend UI opens. Otherwise the main UI opens in
 * trigger mode against GameInfect's hit message.
 */
using UnityEngine;

public class GameUI_GodResult: MonoBehaviour
{
	public UILabel label_MyPrestigeRank;
	public UILabel label_GetPrestige;
	public UILabel label_HitHp;
	
	
	public GameObject Root;
	
	void Start ()
	{
		Root.SetActive (false);
	}
	
	public void Init (int rank, int getPrestige, int hitHp)
	{
		label_MyPrestigeRank.text = rank.ToString ();
		label_HitHp.text = hitHp.ToString ();
		label_GetPrestige.text = getPrestige.ToString ();
		Root.SetActive (true);
	}
	
	public void ClickClose ()
	{
		Root.SetActive (false);

		if (GameInfect.Instance.GetIsWin) {
			GameUI_MainManager.CloseAllUI ();
			GameUI_Con_GodMain.Ins.OpenMonsterList = true;
			GameUI_Con_GodMain.Ins.InstanceUIObj ();
		} else if (GameInfect.Instance.JudeInfectMessageIsSelf ()) {
			GameUI_Con_GodMain.Ins.OpenInfectInviterFriendUI ();
		} else {
			GameUI_MainManager.CloseAllUI ();
			GameUI_Con_GodMain.Ins.OpenTrigger = true;
			GameUI_GameGodAttack.MessageId = GameInfect.Instance.HitMessageId;
			GameUI_Con_GodMain.Ins.InstanceUIObj ();
		
		}
	}
}
