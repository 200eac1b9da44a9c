/*
 * Shows one advancement requirement for a card. With bePet it compares the number of matching
 * cards owned against the number the target stage needs; otherwise it compares the advancement
 * item count against its requirement. Counts show green when met and red otherwise. CtrlEnough
 * repeats the same test on the values the last Init stored.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUI_Ctrl_Stage_Item : MonoBehaviour
{
	public bool bePet;
	public UITexture icon;
	public UILabel count;
	public string id;
	/// <summary>
	/// Stage whose requirements are looked up; GameUI_Pet_Stage sets it to the current stage + 1.
	/// </summary>
	public int stage;
	public List<GameCardCtrl> cards;
	public int needPetCount;
	public int petCount;
	public int needBundleCount;
	public int nowBundleCount;
	public UILabel itemName;
	
	public void Clear()
	{
		icon = null;
		count = null;
	}
	
	public void Init()
	{
		GameCardCtrl ctrl = GameCards.Instance.dic[id];
		// At stage 8 the whole row is hidden and no counts are updated.
		if(ctrl.stage == 8)
		{
			gameObject.SetActive(false);
			return;
		}
		if(bePet)
		{
			gameObject.SetActive(true);
			needPetCount = ClientCardAdvanceData.Instance.GetNeedCardNum(stage);
			if(needPetCount > 0)
			{
				icon.mainTexture = HxIO.Ins.LoadPetIcon(ctrl.data.icon);
				itemName.text = ctrl.data.name;
				icon.enabled = true;
				cards = GameCards.Instance.GetStageCtrlCount(id);
				count.enabled = true;
				petCount = cards.Count;
				itemName.enabled = true;
				if(petCount >= needPetCount)
				{
					count.text = "[00ff00]" + petCount + "[-]/" + needPetCount;
				}else
				{
					count.text = "[ff0000]" + petCount + "[-]/" + needPetCount;
				}
			}else
			{
				icon.enabled = false;
				count.enabled = false;
				itemName.enabled = false;
			}
		}else
		{
			needBundleCount = ClientCardAdvanceData.Instance.GetNeedBulletCount(stage);
			nowBundleCount = GameItemData.Instance.BulletCount;
			if(nowBundleCount >= needBundleCount)
			{
				count.text = "[00ff00]" + nowBundleCount + "[-]/" + needBundleCount;
			}else
			{
				count.text = "[ff0000]" + nowBundleCount + "[-]/" + needBundleCount;
			}
			itemName.text = ClientItemData.Instance.GetClientItemCtrl("it_jinjiejiaonang").name;
		}
	}

	public bool CtrlEnough {
		get{
			if(bePet)
			{
				if(petCount >= needPetCount)
				{
					return true;
				}
			}else
			{
				if(nowBundleCount >= needBundleCount)
				{
					return true;
				}
			}
			return false;
		}
	}
}
