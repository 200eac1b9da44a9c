/*
 * Fills one reward slot. With no item it hides itself; otherwise it loads an icon chosen by the
 * drop type and sets the count and name labels.
 */
using UnityEngine;

public class GameUI_Ctrl_LevelUpItem : MonoBehaviour 
{
	
	public GameLevelItemCtrl item;
	public UITexture icon;
	public UILabel count;
	public UILabel itemName;
	public void Init()
	{

		if (item == null)
		{
			gameObject.SetActive(false);
			return;
		}


		// Types not listed here leave the texture unchanged. eMoney, eGem and eTrp use fixed icon
		// names instead of item.iconName.
		switch (item.type)
		{
			case eDrop.eCard:
				icon.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(item.iconName);
				break;
			case eDrop.eEquip:
				icon.mainTexture = HxSingleton<HxIO>.Ins.LoadEquip(item.iconName);
				break;
			case eDrop.eItem:
				icon.mainTexture = HxSingleton<HxIO>.Ins.LoadItem(item.iconName);
				break;
			case eDrop.eSkill:
				icon.mainTexture = HxSingleton<HxIO>.Ins.LoadSkill(item.iconName);
				break;
			case eDrop.eStone:
				icon.mainTexture = HxSingleton<HxIO>.Ins.LoadStone(item.iconName);
				break;
			case eDrop.eMoney:
				icon.mainTexture = HxSingleton<HxIO>.Ins.LoadOther("gold");
				break;
			case eDrop.eGem:
				icon.mainTexture = HxSingleton<HxIO>.Ins.LoadOther("gem");
				break;
			case eDrop.eTrp:
				icon.mainTexture = HxSingleton<HxIO>.Ins.LoadItem("Trp");
				break;
		}
		// A count of 3 shows as "X3".
		count.text = "X" + item.count.ToString();
		itemName.text = item.name;
	}
	public void Clear()
    {
		icon = null;
		count = null;
		itemName = null;
    }
}
