/*
 * Shows one backpack entry, looked up in GameItemData.Instance.datas by id: icon, count and name,
 * plus a selection background and detail marker that callers toggle. id must be set before Init.
 * Clear drops the widget references, so no other method should run after it.
 */
using UnityEngine;

/// <summary>
/// 在背包中充当标签页的物品
/// </summary>
public class GameUI_Ctrl_Item : MonoBehaviour {

    public UITexture icon;
    public UILabel count;
    public UISprite bg;
    public UISprite detail;
    public UILabel itemName;

    public int index;
    public string id;//背包中物品的对应ID
    public string itemId;
    public void Clear()
    {
        this.icon = null;
        this.count = null;
        this.bg = null;
        this.detail =null;
        this.itemName = null;
    }

    public void Init()
    {
        this.icon.enabled = true;
        this.count.enabled = true;
        this.bg.enabled = true;
        // Renames the object to "item" plus index, such as "item3".
        this.gameObject.name = "item"+index;
        this.itemId = GameItemData.Instance.datas[id].itemId;
        this.icon.mainTexture = HxSingleton<HxIO>.Ins.LoadItem(GameItemData.Instance.datas[this.id].icon);
        this.count.text = "X" + GameItemData.Instance.datas[this.id].count;
        this.itemName.text = GameItemData.Instance.datas[this.id].name;
        // Each Init leaves the entry unselected with its detail marker hidden.
        HideTag();
        HideDetailIcon();
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    public void Appear()
    {
        this.gameObject.SetActive(true);
    }

    public void HideTag()
    {
        // The selected state is only the bg sprite name: Ctrl_All_Choose when selected,
        // Ctrl_All_Nor otherwise.
        this.bg.spriteName = "Ctrl_All_Nor";
    }

    public void AppearTag()
    {
        this.bg.spriteName = "Ctrl_All_Choose";
    }

    public void AppearDetailIcon()
    {
        this.detail.gameObject.SetActive(true);
    }

    public void HideDetailIcon()
    {
        this.detail.gameObject.SetActive(false);
    }
}
