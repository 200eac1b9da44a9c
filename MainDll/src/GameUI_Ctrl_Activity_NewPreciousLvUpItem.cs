/*
 * Renders one row of a stone level-up reward list: a level label, a claim button in one of three
 * states and up to three reward slots filled from the row's StoneNewCombineCtrl. Init paints
 * everything, and HaveGet repaints only the button after a claim. Unlike the daily-spend row, this
 * row sends its own claim in GetReward and records its index on GameUI_Activity_StoneLvUp.Ins.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUI_Ctrl_Activity_NewPreciousLvUpItem : GameUIbase
{
    /// <summary>
    /// Three slots, Item1 to Item3, built by inititem; drop i is shown in items[i].
    /// </summary>
    GameUI_Ctrl_AwardChargeItem[] items;

    /// <summary>
    /// Static, so every row instance shares it and it holds the root of the row initialised most
    /// recently.
    /// </summary>
    static private GameObject mself = null;
    /// <summary>
    /// GetReward writes this to GameUI_Activity_StoneLvUp.Ins.NowGetIndex, so it must be set before
    /// a claim.
    /// </summary>
    public int mIndex;
    public UILabel mRefCount
    {
        get
        {
            return uicompent.GetUILabel("Value1");
        }
    }
    public GameObject mGet
    {
        get
        {
            return uicompent.GetTransform("Btn_Get").gameObject;
        }
    }
    public GameObject mHaveGet
    {
        get
        {
            return uicompent.GetTransform("Btn_HaveGet").gameObject;
        }
    }
    public GameObject mGetBg
    {
        get
        {
            return uicompent.GetTransform("Text").gameObject;
        }
    }
    public GameObject mGetBg_Grey
    {
        get
        {
            return uicompent.GetTransform("Text_Grey").gameObject;
        }
    }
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


    public void inititem()
    {
        List<GameUI_Ctrl_AwardChargeItem> itemlist = new List<GameUI_Ctrl_AwardChargeItem>();
        itemlist.Add(Item1Transform);
        itemlist.Add(Item2Transform);
        itemlist.Add(Item3Transform);
        items = itemlist.ToArray();
    }


    public override void InitUI(GameObject obj)
    {
        base.InitUI(obj);
        mself = obj;
    }

    StoneNewCombineCtrl mData;

    public void Init(StoneNewCombineCtrl da)
    {
        // Slots are gathered first because the drop loop below writes into them.
        inititem();
        mData = da;
        // Shows the row's required level followed by the 級 suffix; val 10 gives 10級.
        mRefCount.text = string.Format("{0}級", da.val.ToString());


        // -1 shows the claimed marker, 0 a claim button with grey text, 1 an active claim button;
        // any other value changes nothing.
        int state = da.state;
        switch (state)
        {
            case -1:
                mHaveGet.SetActive(true);
                mGet.SetActive(false);
                break;
            case 0:
                mHaveGet.SetActive(false);
                mGet.SetActive(true);
                mGetBg.SetActive(false);
                mGetBg_Grey.SetActive(true);
                break;
            case 1:
                mHaveGet.SetActive(false);
                mGet.SetActive(true);
                mGetBg.SetActive(true);
                mGetBg_Grey.SetActive(false);
                break;
        }


        // Drops come from opDropConfigs keyed by the row's dropId and must fit the three slots.
        OpDropCtrl[] dropCtrls = ServerActivities.Instance.opDropConfigs[mData.dropId];


        for (int i = 0; i < dropCtrls.Length; i++)
        {
            if (i < dropCtrls.Length)
            {
                items[i].type = (DropType)dropCtrls[i].dropType;
                items[i].id = dropCtrls[i].dropId;
                items[i].count = dropCtrls[i].count;
                items[i].Init();
            }
            else
            {
                items[i].Hide();
            }


        }


        // Unused slots are deactivated; a single drop hides Item2 and Item3.
        for (int i = dropCtrls.Length; i < items.Length; i++)
        {
            items[i].gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// Sends a claim only when the row is claimable (state 1) and records mIndex as the pending
    /// row; in other states the click does nothing. Init must have set mData first.
    /// </summary>
    public void GetReward()
    {
        if (mData.state == 1)
        {
            GameNewActivity.Instance.GameOPStoneCombine(mData.id);
            GameUI_Activity_StoneLvUp.Ins.NowGetIndex = mIndex;
        }
    }

    /// <summary>
    /// Replaces the stored entry and repaints only the button state; the label and slots keep what
    /// Init drew.
    /// </summary>
    public void HaveGet(StoneNewCombineCtrl data)
    {
        mData = data;
        switch (data.state)
        {
            case -1:
                mHaveGet.SetActive(true);
                mGet.SetActive(false);
                break;
            case 0:
                mHaveGet.SetActive(false);
                mGet.SetActive(true);
                mGetBg.SetActive(false);
                mGetBg_Grey.SetActive(true);
                break;
            case 1:
                mHaveGet.SetActive(false);
                mGet.SetActive(true);
                mGetBg.SetActive(true);
                mGetBg_Grey.SetActive(false);
                break;
        }
    }
}
