/*
 * Registration panel with name, password and repeat labels. Start fills them from the saved
 * EnLoginEmailName and EnLoginEmailPass, putting the password into both fields so a saved pair
 * passes GameRegist's match check. OpenUI and CloseUI toggle only the first child.
 */
using UnityEngine;

public class GameUI_Title_Register : GameUI
{
	
	[SerializeField]
	public UILabel nameLabel;
	
	[SerializeField]
	public UILabel passLabel;
	
	[SerializeField]
	public UILabel passAgainLabel;
	
	
	void Start()
	{
        nameLabel.text = PlayerPrefs.GetString("EnLoginEmailName");
        passLabel.text = PlayerPrefs.GetString("EnLoginEmailPass");
        passAgainLabel.text = PlayerPrefs.GetString("EnLoginEmailPass");
	}
	
	public override void  Init ()
	{
		
		
	}
	
	public override void InitCallBack()
	{
		
	}
	
	public override void UnitCallBack()   //销毁回调事件
	{
		 
	}
	
	public override void OpenUI(GameUIType type)
	{
		this.gameObject.transform.GetChild(0).gameObject.SetActive(true); 
	}
	
	public override void RefeashUI()
	{
		
	}
	
	public override void CloseUI(GameUIType type)
	{
		this.gameObject.transform.GetChild(0).gameObject.SetActive(false); 
	}
}
