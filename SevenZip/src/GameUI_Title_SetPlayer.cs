/*
 * Single-choice player picker. Init hides the movie panel, clears nowChoose and cancels every
 * button; OpenUI runs Init before showing root. ClickMod cancels the previous choice before
 * choosing the clicked one.
 */
using UnityEngine;

public class GameUI_Title_SetPlayer : GameUI {
	[SerializeField]
	public GameObject root;
	[SerializeField]
	public GameObject chooseObj;
	[SerializeField]
	public UIInput name;
	[SerializeField]
	public GameObject moviePanel;
	
	[SerializeField]
	public GameUI_Ctrl_PlayerChoose[] btns;
	[SerializeField]
	public GameUI_Ctrl_PlayerChoose nowChoose;
	
	public override void Init()
	{
		moviePanel.SetActive(false);
		nowChoose = null;
		for(int i = 0;i< btns.Length;i++)
		{
			btns[i].Cancel();
		}
	}
	
	public override void OpenUI(GameUIType type)
	{
		Init();
		root.SetActive(true);
	}
	
	public override void CloseUI(GameUIType type)
	{
		root.SetActive(false);
	}
	
	public void ClickMod(GameObject obj)
	{
		GameUI_Ctrl_PlayerChoose ctrl = obj.GetComponent<GameUI_Ctrl_PlayerChoose>();
		if(nowChoose != null)
		{
			nowChoose.Cancel();
		}
		nowChoose = ctrl;
		nowChoose.Choose();
	}
}
