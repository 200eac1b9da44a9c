/*
 * Shows one points-reward box in a dialog and lets the player claim it. InitData reads the points
 * threshold and drop id from a JiFenBox. It picks one of three button states from the box's reward
 * flag and the player's current points in GameActivities. It then fills one icon slot per entry of
 * the drop list that ServerActivities holds under that drop id. ClickGetAward later sends the
 * stored awardId back to GameActivities, so InitData must run first.
 */
using UnityEngine;

public class GameUI_Ctrl_ZhuanPanDialog : MonoBehaviour {
    public GameObject[] drop;
    public UITexture[] dropIcon;
    public UITexture[] dropBg;
    public UILabel[] dropCount;
    public UILabel scoreTip;
    public GameObject bt_CanGet;
    public GameObject bt_CanNoGet;
    public GameObject bt_Got;

    public int needScore;
    public string awardId = string.Empty;
    public int index;

    /// <summary>
    /// Drops the references to the slot arrays when the dialog object is destroyed.
    /// </summary>
    void OnDestroy()
    {
        dropIcon = null;
        dropBg = null;
        dropCount = null;
    }

    /// <summary>
    /// Exactly one of the three buttons ends up active. An example: with level 500, isReward false
    /// and MyPoint 620, the claim button shows; with MyPoint 450 the not-enough button shows
    /// instead.
    /// </summary>
    public void InitData(JiFenBox jifenBox)
    {
        needScore = jifenBox.level;
        awardId = jifenBox.dropId;

        scoreTip.text = needScore.ToString();

        if (!jifenBox.isReward)
        {
            bt_Got.SetActive(false);
            if (needScore <= GameActivities.Instance.MyPoint)
            {
                bt_CanGet.SetActive(true);
                bt_CanNoGet.SetActive(false);
            }
            else
            {
                bt_CanGet.SetActive(false);
                bt_CanNoGet.SetActive(true);
            }
        }
        else
        {
            bt_Got.SetActive(true);
            bt_CanGet.SetActive(false);
            bt_CanNoGet.SetActive(false);
        }
        
        // Slot i of drop, dropIcon, dropBg and dropCount is used for drop entry i, so every one of
        // those arrays needs at least opDrops.Length elements.
        OpDropCtrl[] opDrops = ServerActivities.Instance.opDropConfigs[jifenBox.dropId];

        for (int i = 0; i < opDrops.Length; i++)
        {
            drop[i].SetActive(true);
            // The stored integer drop type is cast to DropType, and that value chooses which
            // loader and icon style the slot uses.
            DropType dropType = (DropType)opDrops[i].dropType;
            switch (dropType)
            {
                // Cards use the card's own icon over a quality frame named "Q_Lv" plus the
                // quality, so quality 3 loads "Q_Lv3", scaled to 90.
                case DropType.CARD:
                    drop[i].GetComponent<GameUI_Ctrl_Icon>().Init(opDrops[i].dropId, DropType.CARD);
                    ClientCardCtrl cardCtrl = ClientCardData.Instance.GetClientCardCtrl(opDrops[i].dropId.ToString());
                    dropIcon[i].mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(cardCtrl.icon);
                    dropBg[i].mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon("Q_Lv" + cardCtrl.quality);
                    dropBg[i].transform.localScale = new Vector3(90, 90, 0);
                    dropCount[i].text = "X" + opDrops[i].count.ToString();
                    break;
                // Card chips are drawn like whole cards, and the icon control is initialised with
                // DropType.CARD so it treats the chip as a card.
                case DropType.CardChip:

                    drop[i].GetComponent<GameUI_Ctrl_Icon>().Init(opDrops[i].dropId, DropType.CARD);
                    ClientCardCtrl cardCtrl1 = ClientCardData.Instance.GetClientCardCtrl(opDrops[i].dropId);
                    dropIcon[i].mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(cardCtrl1.icon);
                    dropBg[i].mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon("Q_Lv" + cardCtrl1.quality);
                    dropBg[i].transform.localScale = new Vector3(90, 90, 0);
                    dropCount[i].text = "X" + opDrops[i].count.ToString();
                    break;
                // Equipment hides the background frame and shows only the equipment icon.
                case DropType.EQUIP:
                    drop[i].GetComponent<GameUI_Ctrl_Icon>().Init(opDrops[i].dropId, DropType.EQUIP);
                    ClientEquipmentCtrl equipCtrl = ClientEquipment.Instance.GetEquipCtrl(opDrops[i].dropId);
                    dropIcon[i].mainTexture = HxSingleton<HxIO>.Ins.LoadEquip(equipCtrl.icon);
                    dropBg[i].gameObject.SetActive(false);
                    dropCount[i].text = "X" + opDrops[i].count.ToString();
                    break;
                // Equipment chips are shown the same way as whole equipment and are passed to the
                // icon control as DropType.EQUIP.
                case DropType.EquipmentChip:
                    drop[i].GetComponent<GameUI_Ctrl_Icon>().Init(opDrops[i].dropId, DropType.EQUIP);
                    ClientEquipmentCtrl equipCtrl1 = ClientEquipment.Instance.GetEquipCtrl(opDrops[i].dropId);
                    dropIcon[i].mainTexture = HxSingleton<HxIO>.Ins.LoadEquip(equipCtrl1.icon);
                    dropBg[i].gameObject.SetActive(false);
                    dropCount[i].text = "X" + opDrops[i].count.ToString();
                    break;
                // Gems and gold have no item id to show details for, so the icon's collider is
                // turned off, and the generic "bg" frame is scaled to 80.
                case DropType.GEM:
                    drop[i].GetComponent<GameUI_Ctrl_Icon>().CloseCollider();
                    dropIcon[i].mainTexture = HxSingleton<HxIO>.Ins.LoadOther("gem");
                    dropBg[i].mainTexture = HxSingleton<HxIO>.Ins.LoadItem("bg");
                    dropBg[i].transform.localScale = new Vector3(80, 80, 0);
                    dropCount[i].text = "X" + opDrops[i].count.ToString();
                    break;
                case DropType.GOLD:
                    drop[i].GetComponent<GameUI_Ctrl_Icon>().CloseCollider();
                    dropIcon[i].mainTexture = HxSingleton<HxIO>.Ins.LoadOther("gold");
                    dropBg[i].mainTexture = HxSingleton<HxIO>.Ins.LoadItem("bg");
                    dropBg[i].transform.localScale = new Vector3(80, 80, 0);
                    dropCount[i].text = "X" + opDrops[i].count.ToString();
                    break;
                // Items load their icon and the generic "bg" frame at scale 90. Every case writes
                // the count as "X" and the amount, so 5 becomes "X5".
                case DropType.ITEM:
                    drop[i].GetComponent<GameUI_Ctrl_Icon>().Init(opDrops[i].dropId, DropType.ITEM);
                    ClientItemCtrl itemCtrl = ClientItemData.Instance.GetClientItemCtrl(opDrops[i].dropId);
                    dropIcon[i].mainTexture = HxSingleton<HxIO>.Ins.LoadItem(itemCtrl.icon);
                    dropBg[i].mainTexture = HxSingleton<HxIO>.Ins.LoadItem("bg");
                    dropBg[i].transform.localScale = new Vector3(90, 90, 0);
                    dropCount[i].text = "X" + opDrops[i].count.ToString();
                    break;
                default:
                    break;
            }           
        }
    }
    /// <summary>
    /// Sends the award id stored by InitData as the claim request.
    /// </summary>
    public void ClickGetAward()
    {
        GameActivities.Instance.GameGetLuckyAwark(awardId);
    }
}
