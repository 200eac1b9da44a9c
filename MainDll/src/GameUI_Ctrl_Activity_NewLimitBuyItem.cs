/*
 * Shows one group-buy reward box: its required count, a claim or claimed button chosen by the
 * entry's state, and up to four drop slots from ServerNewActivity's drop configs. The parent
 * panel's OpenBox activates the ExReward object, calls InitUI with it, sets mIndex and then passes
 * the entry to Init. GetReward sends the claim only for state 1 and then closes the box through
 * the parent panel. HaveGet redraws only the buttons for a new entry, without touching the drop
 * slots.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameUI_Ctrl_Activity_NewLimitBuyItem : GameUIbase
{
    static GameUI_Ctrl_Activity_NewLimitBuyItem ins;

    private GameUI_Ctrl_Activity_NewLimitBuyItem() { }
    private static GameObject mself = null;
    public static GameUI_Ctrl_Activity_NewLimitBuyItem Ins
    {
        get
        {
            if (ins == null)
            {
                if (MonoManager.Ins.methodctorDic.ContainsKey("GameUI_Ctrl_Activity_NewLimitBuyItem"))
                {
                    ins = (GameUI_Ctrl_Activity_NewLimitBuyItem)(MonoManager.Ins.methodctorDic["GameUI_Ctrl_Activity_NewLimitBuyItem"]);
                }
                else
                {
                    ins = new GameUI_Ctrl_Activity_NewLimitBuyItem();
                    MonoManager.Ins.methodctorDic.Add("GameUI_Ctrl_Activity_NewLimitBuyItem", ins);
                }
            }
            return ins;
        }
    }

    public GameUI_Ctrl_AwardChargeItem[] items;

    public UILabel mCount
    {
        get
        {
            return uicompent.GetUILabel("Value");
        }
    }

    public UISprite mGetBg
    {
        get
        {
            return uicompent.GetUISprite("Text");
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
    /// <summary>
    /// Set by the parent panel's OpenBox to the parsed box index before Init runs.
    /// </summary>
    public int mIndex;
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

    public void inititem()
    {
        List<GameUI_Ctrl_AwardChargeItem> tmp = new List<GameUI_Ctrl_AwardChargeItem>();
        tmp.Add(Item1Transform);
        tmp.Add(Item2Transform);
        tmp.Add(Item3Transform);
        tmp.Add(Item4Transform);

        items = tmp.ToArray();
    }


    public override void InitUI(GameObject obj)
    {
        base.InitUI(obj);
        mself = obj;
    }

    /// <summary>
    /// Kept by Init or HaveGet so GetReward can read the entry's state and id.
    /// </summary>
    private GroupNewBuyCtrl mData;
    public void Init(GroupNewBuyCtrl data)
    {
        mData = data;
        inititem();
        mCount.text = data.count.ToString();

        int tmpv = data.state;
        // State -1 shows Btn_HaveGet and hides Btn_Get. States 0 and 1 both show Btn_Get, with
        // Level_1 or Level_2 as its Text sprite. Any other state leaves both buttons as the
        // previous entry set them.
        switch (tmpv)
        {
            case -1:
                mHaveGet.SetActive(true);
                mGet.SetActive(false);
                break;
            case 0:
                mHaveGet.SetActive(false);
                mGet.SetActive(true);
                mGetBg.spriteName = "Level_1";
                break;
            case 1:
                mHaveGet.SetActive(false);
                mGet.SetActive(true);
                mGetBg.spriteName = "Level_2";
                break;
        }

        List<OpNewDropCtrl> drops = ServerNewActivity.Instance.opDropConfigs[mData.dropId];
        // There are four slots here, so a drop list longer than four throws when indexing items.
        // Every slot is enabled first, and the surplus slots are disabled after filling.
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
        for (int i = drops.Count; i < items.Length; i++)
        {
            items[i].gameObject.SetActive(false);
        }
    }

    public void GetReward(GameObject go)
    {
        // Only state 1 sends the award request with the entry id. The count request follows it,
        // and the box panel closes without waiting for either reply.
        if (mData.state == 1)
        {
            GameNewActivity.Instance.GameOPGroupBuyAward(mData.id);
            GameNewActivity.Instance.GameGetGroupBuyCount();
            GameUI_Ctrl_Activity_NewLimiBuy.Ins.CloseBox();
        }
    }

    /// <summary>
    /// Same button logic as the switch in Init, for refreshing an open box without reloading its
    /// drops.
    /// </summary>
    public void HaveGet(GroupNewBuyCtrl data)
    {
        mData = data;
        int tmpv = data.state;
        switch (tmpv)
        {
            case -1:
                mHaveGet.SetActive(true);
                mGet.SetActive(false);
                break;
            case 0:
                mHaveGet.SetActive(false);
                mGet.SetActive(true);
                mGetBg.spriteName = "Level_1";
                break;
            case 1:
                mHaveGet.SetActive(false);
                mGet.SetActive(true);
                mGetBg.spriteName = "Level_2";
                break;
        }
    }
}
