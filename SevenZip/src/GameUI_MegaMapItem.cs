/*
 * Shows one card on the mega map. InitCardData stores the id, loads the icon and sets the star
 * sprite's width to 50 per tinySpot, so 3 gives 150. ClickShowCardDetail asks the map to open that
 * card's detail.
 */
using UnityEngine;

public class GameUI_MegaMapItem : MonoBehaviour
{
    public UITexture icon;
    public UISprite star;
    public int index;

    private string cardId;

    void OnDestroy()
    {
        icon = null;
        star = null;
    }

    //卡牌数据
    public void InitCardData(string id)
    {
        cardId = id;
        ClientCardCtrl card = ClientCardData.Instance.GetClientCardCtrl(id);
        icon.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(card.icon);
        Vector3 starScale = new Vector3(50 * card.tinySpot, 49, 1);
        star.transform.localScale = starScale;
        icon.color = Color.white;
    }

    void ClickShowCardDetail()
    {
        GameUI_MegaMap.Ins.OpenCardDetail(cardId);
    }


}
