/*
 * Shows one level-up reward row: a level caption, reward slots, and a button state based on the
 * player's level and whether the reward was taken. Init fills the text and slots only on its first
 * call but recomputes the button state on every call, so it can be rerun after the player levels
 * up or claims.
 */
using UnityEngine;

public class GameUI_Ctrl_LevelUp : MonoBehaviour 
{
	
	public GameLevelUpCtrl data;
	public GameUI_Ctrl_LevelUpItem[] items;
	public GameObject btn_nor;
	public GameObject btn_Hide;
	public UILabel level;
	public UISprite tag;
	public GameObject icon;

	private bool first = true;

	public void Init()
	{
	
		if (first)
		{
			level.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_20527) + data.level.ToString();
			if (icon != null)
			{
				icon.name = data.level.ToString();
			}
			for (int i = 0; i < items.Length; i++)
			{
				// Slots past the end of data.items get null, and GameUI_Ctrl_LevelUpItem.Init then
				// hides them.
				if (i < data.items.Length)
				{
					items[i].item = data.items[i];
				}
				else
				{
					items[i].item = null;
				}
				items[i].Init();

			}
		}



		// Level not reached shows btn_Hide; already claimed shows the tag and neither button;
		// otherwise btn_nor is shown.
		if (data.level > GamePlayer.Instance.data.playerLevel)
		{
			if (tag != null)
			{
				tag.enabled = false;
			}
			btn_nor.SetActive(false);
			btn_Hide.SetActive(true);
		}
		else if (data.haveGot)
		{
			if (tag != null)
			{
				tag.enabled = true;
			}
			btn_nor.SetActive(false);
			btn_Hide.SetActive(false);
		}
		else
		{
			if (tag != null)
			{
				tag.enabled = false;
			}
			btn_nor.SetActive(true);
			btn_Hide.SetActive(false);
		}
		first = false;
	}
	public void Clear()
	{
		
		btn_nor = null;
		btn_Hide = null;
		level = null;
		tag = null;
		icon = null;
		for(int i =0;i < items.Length; i++)
        {
			items[i].Clear();
        }
	}
}
