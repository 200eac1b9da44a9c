/*
 * Runs a limited-time bundle purchase screen. GameUI_OpBuy fills three GameUI_Ctrl_OpBuy cards
 * from the activity's bundle list, hides the cards past the end of that list, and updates a
 * countdown label every second. A buy click checks the gem balance and purchase count before
 * asking GameActivities to buy the card's drop id; the reply redraws the cards and opens the
 * received-items view. A detail click fills GameUI_Ctrl_OpBuyItemList from the card's drop table,
 * and each entry is shown by a GameUI_Ctrl_ShowItem.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameUI_Ctrl_OpBuy : MonoBehaviour
{
    public GameOpBuyCtrl opBuy;
    public UITexture icon;
    public UILabel count;
    public UILabel gem;
    public UISprite bg;
    public UISprite gemIcon;

    public GameObject btn;

    public string dropId
    {
        get
        {
            return opBuy.dropId;
        }
    }

    /// <summary>
    /// This is true when the bundle's gem cost is no more than the player's gems; a cost of 100
    /// with exactly 100 gems passes.
    /// </summary>
    public bool gemEnough
    {
        get
        {
            if (opBuy.gem <= GamePlayer.Instance.data.gem)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// This is true while buyCount is below maxCount, so at 3 of 3 further buys are refused.
    /// </summary>
    public bool countEnough
    {
        get
        {
            if (opBuy.buyCount < opBuy.maxCount)
            {
                return true;
            }
            return false;
        }
    }
    /// <summary>
    /// A null opBuy hides every part of the card, which is how card slots without a bundle are left
    /// blank.
    /// </summary>
    public void Init()
    {
        if (opBuy != null)
        {
            icon.enabled = true;
            count.enabled = true;
            gem.enabled = true;
            bg.enabled = true;
            gemIcon.enabled = true;

            btn.SetActive(true);
            icon.mainTexture = HxSingleton<HxIO>.Ins.LoadItem(opBuy.icon);
            // Purchases are shown as used/max, for example "1/3".
            count.text = opBuy.buyCount.ToString() + "/" + opBuy.maxCount.ToString();
            gem.text = opBuy.gem.ToString();
        }
        else
        {
            icon.enabled = false;
            count.enabled = false;
            gem.enabled = false;
            bg.enabled = false;
            gemIcon.enabled = false;

            btn.SetActive(false);
        }
    }
}

public class GameUI_Ctrl_OpBuyItemList : MonoBehaviour
{
    public string dropId;
    public GameUI_Ctrl_ShowItem[] items;
    public void Init()
    {
        ClientDropCtrl[] dic = ClientDropData.Instance.dic[dropId];
        // The first six drop entries fill the six slots. Slots past the array length are hidden,
        // and any entries past the sixth are not shown.
        for (int i = 0; i < 6; i++)
        {
            if (i < dic.Length)
            {
                // The type arrives as text and is parsed before the cast, so text that is not a
                // number makes int.Parse throw.
                items[i].type = (DropType)(int.Parse(dic[i].type));
                items[i].id = dic[i].id;
                items[i].count = dic[i].count;
                items[i].Init();
            }
            else
            {
                items[i].Hide();
            }
        }
    }

    public void ClickClose()
    {
    }
}

public class GameUI_Ctrl_ShowItem : MonoBehaviour
{ 
    public UISprite bg;
    public UITexture icon;
    public UILabel countLabel;
    public UILabel chip;

    public DropType type;
    public string id;
    public int count;

    /// <summary>
    /// Visibility is reset first so that a slot hidden earlier shows again. The chip label is
    /// switched on just for the two chip types.
    /// </summary>
    public void Init()
    {
        bg.enabled = true;
        icon.enabled = true;
        countLabel.enabled = true;
        chip.enabled = false;
        string iconName = string.Empty;

        switch (type)
        { 
            case DropType.CARD:
                iconName = ClientCardData.Instance.GetClientCardCtrl(id).icon;
                icon.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(iconName);
                break;
            case DropType.CardChip:
                iconName = ClientCardData.Instance.GetClientCardCtrl(id).icon;
                icon.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(iconName);
                chip.enabled = true;
                chip.text = "Shadow";
                break;
            case DropType.EQUIP:
                iconName = ClientEquipment.Instance.GetEquipCtrl(id).icon;
                icon.mainTexture = HxSingleton<HxIO>.Ins.LoadEquip(iconName);
                break;
            case DropType.EquipmentChip:
                iconName = ClientEquipment.Instance.GetEquipCtrl(id).icon;
                icon.mainTexture = HxSingleton<HxIO>.Ins.LoadEquip(iconName);
                chip.enabled = true;
                chip.text = "Part";
                break;
            case DropType.ITEM:
                iconName = ClientItemData.Instance.GetClientItemCtrl(id).icon;
                icon.mainTexture = HxSingleton<HxIO>.Ins.LoadItem(iconName);
                break;
            // Gold uses a fixed icon. Drop types not listed here keep the previous texture but
            // still get a count.
            case DropType.GOLD:
                icon.mainTexture = HxSingleton<HxIO>.Ins.LoadOther("gold");
                break;
        }
        // The count is shown as "x" followed by the number, for example "x5".
        countLabel.text = "x" + count.ToString();
    }

    public void Hide()
    {
        bg.enabled = false;
        icon.enabled = false;
        countLabel.enabled = false;
        chip.enabled = false;
    }
}

public class GameUI_OpBuy : GameUI
{
    public UILabel leftTime;
    public UILabel content;

    public GameUI_Ctrl_OpBuyItemList itemList;

    public GameUI_Ctrl_OpBuy[] opCtrls;

    // Use this for initialization
    void Start()
    {
        Init();
        InitCallBack();
    }

    public override void Init()
    {
        // Nothing is filled in when the activity is not running.
        if (GameActivities.Instance.CanOpBuy)
        {
            TimeSpan left = GameActivities.Instance.opBuyLeftTime;
            // This text uses the GameLanguage suffix constants. CheckTime, called at the end of
            // this branch, overwrites it straight away with the localized suffixes.
            leftTime.text = left.Days.ToString() + GameLanguage.EnDay + left.Hours.ToString() + GameLanguage.EnHour + left.Minutes.ToString() + GameLanguage.EnMin + left.Seconds.ToString() + GameLanguage.EnSec;

            content.text = ClientOpBuy.Instance.GetOpBuyCtrl(0).content;
            // Exactly three cards are filled. With two bundles, the third card gets null and is
            // hidden by its Init.
            for (int i = 0; i < 3; i++)
            {
                if (i < GameActivities.Instance.opBuyList.Count)
                {
                    opCtrls[i].opBuy = GameActivities.Instance.opBuyList[i];
                }
                else
                {
                    opCtrls[i].opBuy = null;
                }
                opCtrls[i].Init();
            }
            CheckTime();
        }
        else
        { 
            
        }
    }

    public override void InitCallBack()
    {
        GameActivities.Instance.gameOpBuyCallBack += OpBuyCallBack;
    }

    public override void UnitCallBack()
    {
        GameActivities.Instance.gameOpBuyCallBack -= OpBuyCallBack;
    }

    public void ClickClose()
    {
        CloseUI(GameUIType.NONE);

        // Closing also closes the combined activity panel, if one exists.
        if (GameUI_TotalHuoDong.Ins != null)
        {
            GameUI_TotalHuoDong.Ins.Close();
        }
    }

    public void ClickBuy(GameObject obj)
    {
        // The buy button's parent carries the card component.
        GameUI_Ctrl_OpBuy opBuyInfo = obj.gameObject.transform.parent.gameObject.GetComponent<GameUI_Ctrl_OpBuy>();
        // The gem check comes before the count check, and each failure shows its own message and
        // stops the purchase.
        if (!opBuyInfo.gemEnough)
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_246));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            return;
        }
        if(!opBuyInfo.countEnough)
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_247));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            return;
        }
        GameActivities.Instance.OpBuy(opBuyInfo.dropId);
    }

    public void ClickDetail(GameObject obj)
    { 
        //开打道具界面

        itemList.gameObject.SetActive(true);
        // Here the clicked object itself carries the card component, unlike ClickBuy, which reads
        // it from the parent.
        GameUI_Ctrl_OpBuy opBuyInfo = obj.gameObject.transform.gameObject.GetComponent<GameUI_Ctrl_OpBuy>();
        itemList.dropId = opBuyInfo.dropId;
        itemList.Init();

    }

    public void CloseDetail()
    {
        itemList.gameObject.SetActive(false);
    }

    public override void CloseUI(GameUIType type)
    {
        Close();
    }

    private void Close()
    {
        Destroy(this.gameObject);
    }

    private void CheckTime()
    {
        TimeSpan left = GameActivities.Instance.opBuyLeftTime;
        leftTime.text = left.Days.ToString() + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_38) + left.Hours.ToString() + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_39) + left.Minutes.ToString() + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_40) + left.Seconds.ToString() + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_41);

        // This reschedules itself every second by method name, so renaming CheckTime breaks the
        // countdown. Unity stops the pending Invoke when the object is destroyed.
        Invoke("CheckTime", 1.0f);
    }

    private void OpBuyCallBack(List<GetItemCtrl> list)
    {
        for (int i = 0; i < opCtrls.Length; i++)
        {
            // Each card is redrawn from its current opBuy entry, and then the received items are
            // shown over this screen.
            opCtrls[i].Init();
        }
        GameUI_MainManager.uiManager.OpenGetItem(list, this.transform);
    }
}
