/*
 * Shows one exchange entry of a recharge gift activity. Init copies the gift's name, count, point
 * cost and remaining exchanges into labels and chooses the icon by drop type. HaveExchange swaps
 * the exchange button for the already-exchanged background.
 */
using UnityEngine;

/// <summary>
/// 充值活动 
/// dropId  itemid   itemcount
/// </summary>
public class GameUI_Ctrl_PaygiftChargeItem : MonoBehaviour {



    public UILabel itemName;
    public UILabel itemCount;
    public UILabel cost;

    public UILabel leftCount;

    public UISprite qualitySprite;


    public UITexture icon;

    public UILabel itemDetal;


    public GameObject exchangebtn;
    public GameObject exchangedbg;

    public int index;

    public int baseIndex;


    public GameChargeGift giftItem;

    public void Init(GameChargeGift ctrl){
		
        giftItem = ctrl;
        itemName.text = ctrl.ItemName;
        itemCount.text = "x" + ctrl.item.count.ToString();
        // The cost is a localized prefix followed by the required points.
        cost.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_40002)+ ctrl.needPoint;

        leftCount.text = "Exchange Times:" + ctrl.leftCount;
        // The quality frame and detail label start hidden, and only the chip cases below enable
        // them again.
        qualitySprite.enabled = false;
        itemDetal.enabled = false;

        switch ((DropType)ctrl.item.dropType)
        {

            // Card chips show both the quality frame, named Quality_ plus the card's quality, and
            // the detail label.
            case DropType.CardChip:
                {
                    qualitySprite.enabled = true;
                    itemDetal.enabled = true;
                    qualitySprite.spriteName = "Quality_" + ClientCardData.Instance.GetClientCardCtrl(ctrl.item.dropId).quality.ToString();
                    icon.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(ClientCardData.Instance.GetClientCardCtrl(ctrl.item.dropId).icon);

                    break;
                }
            // Equipment chips show the detail label but no quality frame.
            case DropType.EquipmentChip:
                {
                    itemDetal.enabled = true;
                    icon.mainTexture = HxSingleton<HxIO>.Ins.LoadEquip(ClientEquipment.Instance.GetEquipCtrl(ctrl.item.dropId).icon);
                    break;
                }
            // Items, gems and gold get only an icon; other drop types keep whatever texture the
            // icon already had.
            case DropType.ITEM: 
                {
                    icon.mainTexture = HxSingleton<HxIO>.Ins.LoadItem(ClientItemData.Instance.GetClientItemCtrl(ctrl.item.dropId).icon);
                    break;
                }

            case DropType.GEM: {

                    icon.mainTexture = HxSingleton<HxIO>.Ins.LoadOther("gem");
                    break;
                }

            case DropType.GOLD:
                {

                    icon.mainTexture = HxSingleton<HxIO>.Ins.LoadOther("gold");
                    break;
                }
        
        
        }

    }

    //已经领取
    public void HaveExchange() {
        // Only toggles the two objects; the gift data stays unchanged.
        exchangebtn.SetActive(false);
        exchangedbg.SetActive(true);
    }


}
