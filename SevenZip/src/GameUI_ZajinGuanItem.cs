/*
 * Shows one row of the points-exchange list. Init displays the entry's left and level values,
 * switches between the get and already-got markers using canCharge, and takes the icon and name
 * from the first drop in the entry's drop config. ExchangeGift forwards the row index and entry id
 * to the panel's static Instance, whose callback later calls Init again with fresh data.
 */
using UnityEngine;

public class GameUI_ZajinGuanItem : MonoBehaviour 
{
    public UILabel mCount;
    public UILabel name;
    public UILabel mSoccer;
    public UITexture icon;
    public GameObject mGet;
    public GameObject mHaveGet;
	/// <summary>
	/// Set by the panel when the row is built; it matches this row's position in the panel's list
	/// and in soccerChargeList.
	/// </summary>
	public int mIndex;
    private SoccerCharge mData;

    private string id;
   
    public void Init(SoccerCharge data)
    {
        mData = data;
        mCount.text = data.left.ToString();
        mSoccer.text = data.level.ToString();

        // Drop configs are looked up by the entry's dropid; each entry can list several drops.
        OpDropCtrl[] tempDrops = ServerActivities.Instance.opDropConfigs[mData.dropid];
        if (data.canCharge)
        {
            mGet.SetActive(true);
            mHaveGet.SetActive(false);
        }
        else
        {
            mGet.SetActive(false);
            mHaveGet.SetActive(true);
        }

        for (int i = 0; i < tempDrops.Length; i++)
        {
            // Only the first drop supplies the icon and name; the loop passes over the rest
            // without using them.
            if (i <1)
            {
                DropType tempType = (DropType)tempDrops[i].dropType;
                id = tempDrops[i].dropId;
                switch (tempType)
                {
                	
                    case DropType.SkillChip:
                        ClientSkillCtrl tempSkillCtrlChip = ClientSkillData.Instance.GetClientSkillCtrl(id);
                        icon.mainTexture = HxSingleton<HxIO>.Ins.LoadSkill(tempSkillCtrlChip.icon);
                        // Chip types append a red suffix using NGUI color markup, where [ff0000]
                        // opens the color and [-] closes it.
                        name.text = tempSkillCtrlChip.name + "[ff0000](" + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_50) + ")[-]";
                        break;
                    case DropType.ITEM:																							  
                        ClientItemCtrl tempItemCtrl = ClientItemData.Instance.GetClientItemCtrl(id);
                        icon.mainTexture = HxSingleton<HxIO>.Ins.LoadItem((tempItemCtrl.icon));
                        name.text = tempItemCtrl.name;
                        break;
                    case DropType.EQUIP:
                        ClientEquipmentCtrl tempEquipCtrl = ClientEquipment.Instance.GetEquipCtrl(id);
                        icon.mainTexture = HxSingleton<HxIO>.Ins.LoadEquip(tempEquipCtrl.icon);
                        name.text = tempEquipCtrl.name;
                        break;
                    case DropType.CARD:
                        ClientCardCtrl tempCardCtrl = ClientCardData.Instance.dic[id];
                        icon.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon((tempCardCtrl.icon));
                        name.text = tempCardCtrl.name;
                        break;
                    // Gold ignores the drop id and uses a fixed icon and a language string.
                    case DropType.GOLD:
                        icon.mainTexture = HxSingleton<HxIO>.Ins.LoadOther("gold");
                        name.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_61);
                        break;
						
                    case DropType.CardChip:
                        ClientCardCtrl tempCardCtrlChip = ClientCardData.Instance.dic[id];
                        icon.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(tempCardCtrlChip.icon);
                        name.text = tempCardCtrlChip.name + "[ff0000](" + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_53) + ")[-]";
                        
                        break;
                    case DropType.EquipmentChip:
                        ClientEquipmentCtrl tempEquipCtrlChip = ClientEquipment.Instance.GetEquipCtrl(id);
                        icon.mainTexture = HxSingleton<HxIO>.Ins.LoadEquip(tempEquipCtrlChip.icon);
                        // Equipment chips use the same suffix string as skill chips, LANG_50,
                        // while card chips use LANG_53.
                        name.text = tempEquipCtrlChip.name + "[ff0000](" + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_50) + ")[-]";
                        break;
                }
            }
			
        }
    }

    public void ExchangeGift()
    {
		// The entry id is sent as text together with this row's index.
		GameUI_ZaJinGuan.Instance.ExchangeGift(mIndex,mData.id.ToString());
    }
}
