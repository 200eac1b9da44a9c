/*
 * Lets the player pick up to a set number of rewards from a list and submit the choice.
 * Init(itemId) has to be called after Awake: it reads the pick limit from the activity data, fills
 * the haveItems slots from the drop config for that id, and blanks the selectItems slots. Each
 * click toggles an index in selectIndexs, and SetSelectedShow copies the picked entries into the
 * first selectItems slots in pick order. OnEnsureClick sends the indexes, and the reply in
 * OnResponeHandler refreshes the bag, shows the drops, closes the panel and raises
 * closeBestGiftCallBack.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 面板--->最佳档位
/// 
/// </summary>
public class GameUI_BestGift : GameUI
{
    /// <summary>
    /// Overwritten in Awake, so it refers to whichever instance woke last.
    /// </summary>
    public static GameUI_BestGift Ins;
    public delegate void CloseBestGiftCallBack();
    public event CloseBestGiftCallBack closeBestGiftCallBack;
    /// <summary>
    /// 已拥有的
    /// </summary>
    public List<GameUI_Ctrl_BestGiftItem> haveItems;
    /// <summary>
    /// 已经选择的
    /// </summary>
    public List<GameUI_Ctrl_BestGiftItem> selectItems;
    /// <summary>
    /// Indexes into haveItems in pick order; the position in this list decides which selectItems
    /// slot shows the entry.
    /// </summary>
    public List<int> selectIndexs;
    public UILabel ShowLabel;
    public string itemId;
    /// <summary>
    /// Stays 0 until Init(itemId) finds an activity entry with that id. With no match nothing can
    /// be picked, and OnEnsureClick only shows the warning.
    /// </summary>
    public int maxSelectCount = 0;


    void Awake()
    {
        Ins = this;
        InitCallBack();
    }
    private void Init()
    {
        // Replaces # in the text with the pick limit. Slots below the limit get Init(false) and
        // the rest Init(true); with a limit of 2 and 4 slots, slots 0 and 1 get false and slots 2
        // and 3 get true.
        ShowLabel.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_383).Replace("#", maxSelectCount.ToString());
        for (int i = 0; i < selectItems.Count; i++)
        {
            if (i < maxSelectCount)
            {
                selectItems[i].Init(false);
            }
            else
            {
                selectItems[i].Init(true);
            }
        }
    }

    public override void CloseUI(GameUIType type)
    {
        base.CloseUI(type);

        Close();
    }

    /// <summary>
    /// 选择了一个勾
    /// </summary>
    public void OnSelectItem(GameObject obj)
    {
        GameUI_Ctrl_BestGiftItem item = obj.GetComponent<GameUI_Ctrl_BestGiftItem>();
        // Clicking a picked item unpicks it. A new pick is refused without a message once the
        // limit is reached.
        if (selectIndexs.Contains(item.index))
        {
            selectIndexs.Remove(item.index);
            item.HideSelect();
        }
        else
        {
            if (selectIndexs.Count < maxSelectCount)
            {
                selectIndexs.Add(item.index);
                item.ShowSelect();
            }
        }

        SetSelectedShow();
    }
    /// <summary>
    /// 设置选择的显示信息
    /// </summary>
    private void SetSelectedShow()
    {
        // Walks up to the limit only, so selectItems needs at least maxSelectCount entries. With
        // picks [3,0] and a limit of 3, slot 0 shows haveItems[3], slot 1 shows haveItems[0] and
        // slot 2 is reset.
        for (int i = 0; i < maxSelectCount; i++)
        {
            if (i < selectIndexs.Count)
            {
                selectItems[i].Init(haveItems[selectIndexs[i]].id, haveItems[selectIndexs[i]].type, haveItems[selectIndexs[i]].count);
            }
            else
            {
                selectItems[i].Init(false);
            }
        }
    }

    public void Init(string itemId)
    {
        this.itemId = itemId;
        // If several activity entries share this id, the last one's count wins.
        foreach (var i in ServerActivities.Instance.jplbData)
        {
            if (itemId == i.dropId)
            {
                maxSelectCount = i.count;
            }
        }

        // The dictionary indexer throws KeyNotFoundException when no config exists for itemId.
        // haveItems slots beyond the config length get Init(true).
        OpDropCtrl[] ctrls = ServerActivities.Instance.opDropConfigs[itemId];
        for (int i = 0; i < haveItems.Count; i++)
        {
            if (i < ctrls.Length)
            {
                haveItems[i].Init(ctrls[i].dropId, ctrls[i].dropType.ToString(), ctrls[i].count);
            }
            else
            {
                haveItems[i].Init(true);
            }
        }

        foreach (var i in selectItems)
        {
            i.Init(false);
        }
        Init();
    }

    public void OnEnsureClick()
    {
        if (selectIndexs.Count > 0)
        {
            string temp = string.Empty;
            // Joins the indexes with underscores in pick order; picks [2,0,5] give "2_0_5".
            for (int i = 0; i < selectIndexs.Count; i++)
            {
                if (i > 0)
                {
                    temp += "_";
                }
                temp += selectIndexs[i];
            }

            GameBestGift.Instance.UseBestGift(itemId, temp);
        }
        else
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_385));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
        }
    }

    public void OnResponeHandler(List<GameDropCtrl> drops)
    {
        GameUI_ItemBag.Ins.itemManager.Refreash();
        //显示掉落
        GameTools.ShowDrops(drops, GameUI_ItemBag.Ins.transform);

        Close();
    }


    /// <summary>
    /// Clear runs before Destroy takes effect, and listeners are told only after both calls.
    /// </summary>
    public void Close()
    {
        Clear();
        Destroy(gameObject);
        if (closeBestGiftCallBack != null)
        {
            closeBestGiftCallBack();
        }
    }

    public void Clear()
    {
        foreach (var i in haveItems)
        {
            i.Clear();
        }
        foreach (var i in selectItems)
        {
            i.Clear();
        }
        // Empties the slot lists themselves after clearing each element, so this instance has no
        // slots left afterwards.
        selectIndexs.Clear();
        haveItems.Clear();
        selectItems.Clear();
    }

    public override void InitCallBack()
    {
        base.InitCallBack();
        GameBestGift.Instance.gameUseBestGiftCallBack += OnResponeHandler;
    }
    public override void UnitCallBack()
    {
        base.UnitCallBack();
        GameBestGift.Instance.gameUseBestGiftCallBack -= OnResponeHandler;
    }
}
