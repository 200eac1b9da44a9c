/*
 * Draws one guild shop slot. The index, set before Init, keys the guild's shop state, and its
 * goodId picks the static shop entry that gives the icon, name, price and amount. The slot shows
 * the exchange button while times is nonzero and the exchanged mark once it is zero. HaveExchange
 * switches to that mark without rereading any data.
 */
using UnityEngine;

public class GameUI_Ctrl_UnionshopItem : MonoBehaviour
{

    public int index;
    public UILabel itemCount;
    public UILabel itemName;
    public UISprite qualitySprite;
    public UITexture icon;
    public UILabel cost;
    public GameObject exchangebtn;
    public GameObject exchangedbg;


    public void Init()
    {
        GuildShopBean mGuildShopData = GameGuild.Instance.mGuildShopData[index.ToString()];
        ClientUnionShopCtrl mClient = ClientUnionShopData.Instance.dic[mGuildShopData.goodId];
        icon.mainTexture = mClient.Icon;
        if (mClient.dropType == (int)DropType.ITEM)
        {
            // For ITEM goods the name takes the colour of the stone quality looked up by the drop
            // id, and the icon is drawn at 128 instead of 100.
            itemName.text = GameTools.GetColorFontEx((QuType)ClientStoneData.Instance.GetStoneCtrl(mClient.dropId, 1).quality, mClient.Name);
            icon.gameObject.transform.localScale = new Vector3(128, 128, 1);
        }
        else
        {
            itemName.text = mClient.Name;
            icon.gameObject.transform.localScale = new Vector3(100, 100, 1);
        }
        cost.text = mClient.price.ToString();
        itemCount.text = "x " + mClient.number;
        
        if (mGuildShopData.times == 0)
        {
            exchangebtn.SetActive(false);
            exchangedbg.SetActive(true);
        }
        else
        {
            exchangebtn.SetActive(true);
            exchangedbg.SetActive(false);
        }

        // Only cards and card fragments show a quality badge, named from the card quality, for
        // example Quality_4.
        switch ((DropType) mClient.dropType)
        {
            case DropType.CARD:
            case DropType.CardChip:
                qualitySprite.enabled = true;
                qualitySprite.spriteName = "Quality_" + ClientCardData.Instance.GetClientCardCtrl(mClient.dropId).quality;
                break;
            case DropType.EquipmentChip:
                qualitySprite.enabled = false;
                break;
            default:
                qualitySprite.enabled = false;
                break;
        }
    }

    public void HaveExchange()
    {
        exchangebtn.SetActive(false);
        exchangedbg.SetActive(true);
    }

}
