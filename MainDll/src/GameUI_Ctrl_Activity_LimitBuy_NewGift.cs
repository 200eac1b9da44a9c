/*
 * Fills the gift panel with the drops configured for the current group-buy drop id. Init reads the
 * drop id from GameNewActivity and gathers the five Item slots through inititem. It then looks up
 * the drop list in ServerNewActivity, enables every slot, fills one slot per drop and disables the
 * rest. The shared instance comes from Ins, and the parent panel's OpenGift calls InitUI with the
 * GiftBag object before calling Init.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameUI_Ctrl_Activity_LimitBuy_NewGift : GameUIbase
{
    static GameUI_Ctrl_Activity_LimitBuy_NewGift ins;

    private GameUI_Ctrl_Activity_LimitBuy_NewGift() { }
    /// <summary>
    /// Returns the shared instance. The first call reuses the object already stored under the class
    /// name in MonoManager's methodctorDic, or creates one with the private constructor and stores
    /// it there, so later lookups by that key get the same object.
    /// </summary>
    public static GameUI_Ctrl_Activity_LimitBuy_NewGift Ins
    {
        get
        {
            if (ins == null)
            {
                if (MonoManager.Ins.methodctorDic.ContainsKey("GameUI_Ctrl_Activity_LimitBuy_NewGift"))
                {
                    ins = (GameUI_Ctrl_Activity_LimitBuy_NewGift)(MonoManager.Ins.methodctorDic["GameUI_Ctrl_Activity_LimitBuy_NewGift"]);
                }
                else
                {
                    ins = new GameUI_Ctrl_Activity_LimitBuy_NewGift();
                    MonoManager.Ins.methodctorDic.Add("GameUI_Ctrl_Activity_LimitBuy_NewGift", ins);
                }
            }
            return ins;
        }
    }

    /// <summary>
    /// Filled by inititem in Item1 to Item5 order, so items[i] shows drops[i].
    /// </summary>
    public GameUI_Ctrl_AwardChargeItem[] items;

    public GameUI_Ctrl_AwardChargeItem Item1Transform
    {
        get
        {
            return uicompent.GetTransform("Item1").GetComponent<GameUI_Ctrl_AwardChargeItem>();
        }
    }

    public GameUI_Ctrl_AwardChargeItem Item2Transform
    {
        get
        {
            return uicompent.GetTransform("Item2").GetComponent<GameUI_Ctrl_AwardChargeItem>();
        }
    }

    public GameUI_Ctrl_AwardChargeItem Item3Transform
    {
        get
        {
            return uicompent.GetTransform("Item3").GetComponent<GameUI_Ctrl_AwardChargeItem>();
        }
    }

    public GameUI_Ctrl_AwardChargeItem Item4Transform
    {
        get
        {
            return uicompent.GetTransform("Item4").GetComponent<GameUI_Ctrl_AwardChargeItem>();
        }
    }

    public GameUI_Ctrl_AwardChargeItem Item5Transform
    {
        get
        {
            return uicompent.GetTransform("Item5").GetComponent<GameUI_Ctrl_AwardChargeItem>();
        }
    }

    /// <summary>
    /// Item1 to Item5 are collected, so at most five drop entries can be shown.
    /// </summary>
    public void inititem()
    {
        List<GameUI_Ctrl_AwardChargeItem> tmp = new List<GameUI_Ctrl_AwardChargeItem>();
        tmp.Add(Item1Transform);
        tmp.Add(Item2Transform);
        tmp.Add(Item3Transform);
        tmp.Add(Item4Transform);
        tmp.Add(Item5Transform);

        items = tmp.ToArray();
    }

	string mDropId;
    public void Init()
    {
        // Read again on every Init, so reopening the panel uses whatever drop id GameNewActivity
        // holds at that moment.
        mDropId = GameNewActivity.Instance.groupBuyDropId;

        inititem();
        // Throws KeyNotFoundException if the server drop table has no entry for this drop id, and
        // indexing items throws if the entry has more than five drops.
        List<OpNewDropCtrl> drops = ServerNewActivity.Instance.opDropConfigs[mDropId];
        // All slots are enabled first, so slots disabled by an earlier Init with fewer drops show
        // again when this drop list is longer.
        for (int i = 0; i < items.Length; i++)
        {
            items[i].gameObject.SetActive(true);
        }
        for (int i = 0; i < drops.Count; i++)
        {
            if (i < drops.Count)
            {
                items[i].type = (DropType)drops[i].dropType;
                items[i].id = drops[i].dropId;
                items[i].count = drops[i].count;
                items[i].Init();
            }
            else
            {
                items[i].Hide();
            }
        }
        // Slots past the drop count stay hidden, e.g. two drops leave slots 2 to 4 inactive after
        // all five were first enabled.
        for (int i = drops.Count; i < items.Length; i++)
        {
            items[i].gameObject.SetActive(false);
        }
    }
}
