/*
 * Renders one row of the daily-spend table: a progress label, a claim button in one of three
 * states and up to four reward slots. The owning panel clones the row, calls InitUI on the clone,
 * then Init with the row's DailyNewCostCtrl. After a claim it calls HaveGet to repaint only the
 * button.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUI_Ctrl_Activity_NewDailyConsumItem : GameUIbase
{
    /// <summary>
    /// Filled by inititem in slot order Item1 to Item4; drop i is shown in items[i].
    /// </summary>
    public GameUI_Ctrl_AwardChargeItem[] items;


    /// <summary>
    /// Static, so it is shared by every row instance and holds the root of the row initialised most
    /// recently.
    /// </summary>
    static private GameObject mself = null;
    /// <summary>
    /// Row index, set by the owning panel before Init.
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
    public GameUI_Ctrl_AwardChargeItem Item4Transform
    {
        get
        {
            return uicompent.GetTransform("Item4").GetComponent<GameUI_Ctrl_AwardChargeItem>();
        }
    }


    public void inititem()
    {
        List<GameUI_Ctrl_AwardChargeItem> itemlist = new List<GameUI_Ctrl_AwardChargeItem>();
        itemlist.Add(Item1Transform);
        itemlist.Add(Item2Transform);
        itemlist.Add(Item3Transform);
        itemlist.Add(Item4Transform);
        items = itemlist.ToArray();
    }

    public override void InitUI(GameObject obj)
    {
        base.InitUI(obj);
        mself = obj;
    }

    DailyNewCostCtrl mData;

    public void Init(DailyNewCostCtrl data)
    {
        mData = data;
        inititem();
        // Progress compares the activity-wide dailyCostNowCount with this row's target; below
        // target the current value is wrapped in a colour tag, so 3 of 5 shows a tagged 3 then /5,
        // while 5 of 5 shows a plain 5/5.
        int refCount = GameNewActivity.Instance.dailyCostNowCount;

        if (refCount < data.count)
        {
            mRefCount.text = "[ff0000]" + refCount.ToString() + "[-]" + "/" + data.count.ToString();
        }
        else
        {
            mRefCount.text = refCount.ToString() + "/" + data.count.ToString();
        }



        // State -1 means claimed and shows the claimed marker; 0 shows the claim button with grey
        // text; 1 shows it with normal text; any other value leaves the button objects as they
        // were.
        int state = data.state;
        switch (state)
        {
            case -1:
                mHaveGet.SetActive(true);
                mGet.SetActive(false);
                break;
            case 0:
                mHaveGet.SetActive(false);
                mGet.SetActive(true);
                mGetBg_Grey.SetActive(true);
                mGetBg.SetActive(false);
                break;
            case 1:
                mHaveGet.SetActive(false);
                mGet.SetActive(true);
                mGetBg_Grey.SetActive(false);
                mGetBg.SetActive(true);
                break;
        }


        // Rewards looked up by the row's dropId; the array must hold no more than the four slots,
        // because drop i writes items[i].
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


        // Slots past the last drop are deactivated, so two drops leave Item3 and Item4 hidden.
        for (int i = dropCtrls.Length; i < items.Length; i++)
        {
            items[i].gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// Repaints only the button state from the updated entry with the same mapping as Init; the
    /// progress label and reward slots are left as drawn.
    /// </summary>
    public void HaveGet(DailyNewCostCtrl data)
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
                mGetBg_Grey.SetActive(true);
                mGetBg.SetActive(false);
                break;
            case 1:
                mHaveGet.SetActive(false);
                mGet.SetActive(true);
                mGetBg_Grey.SetActive(false);
                mGetBg.SetActive(true);
                break;
        }
    }
}
