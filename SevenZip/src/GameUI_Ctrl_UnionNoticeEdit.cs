/*
 * Notice editor opened from the guild info panel. Init loads the current notice text. The OK
 * button checks the text and sends it with ServerGuild.EditBoard while the overlay is open. Cancel
 * only hides the editor.
 */
using UnityEngine;

public class GameUI_Ctrl_UnionNoticeEdit : MonoBehaviour 
{
	public UIInput NoticeInput;

	public void Init(string notice)
	{
		NoticeInput.text = notice;
	}
	
	void EditNoticeOK()
	{
		// The checks run in order: empty text, sensitive keywords, then spaces. The first check
		// that fails shows a popup and stops.
		if(NoticeInput.text == string.Empty)
		{
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, "Announcement can't be empty!");			
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			return;
		}
		else if(ClientRoleNameData.Instance.CheckSensitiveKeywords(NoticeInput.text) != string.Empty)
		{
			// The keyword check runs a second time to put its result at the front of the message.
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientRoleNameData.Instance.CheckSensitiveKeywords(NoticeInput.text) + " can't be announcement");			
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			return;
		}

		string tempStr = NoticeInput.text;
		// Any space rejects the text, so "Welcome all" fails.
		if(tempStr.Contains(" "))
		{
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, "black spaces is not allowed");
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			return;
		}
		Debug.Log("EditNoticeOK:" + NoticeInput.text);
		GameUI_Neting.Ins.OpenUI(GameUIType.NONE);
		ServerGuild.Instance.EditBoard(NoticeInput.text);
	}
	
	void EditNoticeCancel()
	{
		Debug.Log("EditNoticeCancel");
		gameObject.SetActive(false);
	}
	
	public void Clear()
	{
	}
}
