/*
 * Story panel whose open and close only show or hide root.
 */
using UnityEngine;
 
public class GameUI_Title_Story : GameUI {
	[SerializeField]
	public GameObject root;
	
	public override void Init()
	{
		 
	}
	
	public override void OpenUI(GameUIType type)
	{
		root.SetActive(true);
	}
	
	public override void CloseUI(GameUIType type)
	{
		root.SetActive(false);
	}
}
