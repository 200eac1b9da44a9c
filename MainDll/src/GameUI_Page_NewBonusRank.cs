/*
 * Shows the reward tables of three lottery lists, lottery_12, lottery_21 and lottery_24, taken
 * from GameNewActivity. InitUI builds ten tables from the BonusItem1 to BonusItem10 children,
 * binds three buttons to the three lists and opens on lottery_12. Each switch stores the chosen
 * list in BONUS, clears every table and refills them. Every table gets BONUS[0] as its extra entry
 * and one later entry as its normal rewards. ClearUI and RefreshUI both rely on BONUS and
 * BonusType, so a switch always runs them in that order.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUI_Page_NewBonusRank : GameUIbase
{

    //单例
    static GameUI_Page_NewBonusRank ins;

    /// <summary>
    /// Creates the instance once and keeps it in MonoManager.Ins.methodctorDic under the class
    /// name. Later reads return the stored object.
    /// </summary>
    public static GameUI_Page_NewBonusRank Ins
    {
        get
        {
            if (ins == null)
            {
                string str = "GameUI_Page_NewBonusRank";
                object o = null;
                if (MonoManager.Ins.methodctorDic.TryGetValue(str, out o))
                {
                    ins = (GameUI_Page_NewBonusRank)o;
                }
                else
                {
                    ins = new GameUI_Page_NewBonusRank();
                    MonoManager.Ins.methodctorDic.Add(str, ins);
                }
            }

            return ins;
        }
    }

    /// <summary>
    /// The ten tables, in child order 1 to 10. The array stays null until initay runs, and ClearUI
    /// and RefreshUI return early while it is null.
    /// </summary>
    public GameUI_Table_NewBonusType[] BonusType;

    private static GameObject mself = null;

    public override void InitUI(GameObject obj)
    {
        mself = obj;
        base.InitUI(obj);
        // The tables are built before OnEnable so the first refresh has something to fill. Without
        // them, both ClearUI and RefreshUI would return at their null check.
        initay();
        adLiser();
        OnEnable();
    }

    #region UI相关
    public Transform BonusItem1Transform
    {
        get
        {
            return uicompent.GetTransform("BonusItem1");
        }
    }

    public Transform BonusItem2Transform
    {
        get
        {
            return uicompent.GetTransform("BonusItem2");
        }
    }

    public Transform BonusItem3Transform
    {
        get
        {
            return uicompent.GetTransform("BonusItem3");
        }
    }

    public Transform BonusItem4Transform
    {
        get
        {
            return uicompent.GetTransform("BonusItem4");
        }
    }

    public Transform BonusItem5Transform
    {
        get
        {
            return uicompent.GetTransform("BonusItem5");
        }
    }

    public Transform BonusItem6Transform
    {
        get
        {
            return uicompent.GetTransform("BonusItem6");
        }
    }

    public Transform BonusItem7Transform
    {
        get
        {
            return uicompent.GetTransform("BonusItem7");
        }
    }

    public Transform BonusItem8Transform
    {
        get
        {
            return uicompent.GetTransform("BonusItem8");
        }
    }

    public Transform BonusItem9Transform
    {
        get
        {
            return uicompent.GetTransform("BonusItem9");
        }
    }

    public Transform BonusItem10Transform
    {
        get
        {
            return uicompent.GetTransform("BonusItem10");
        }
    }

    /// <summary>
    /// The order of the list matters: table i shows BONUS[i + 1], so BonusItem1 gets the second
    /// entry of the list.
    /// </summary>
    private void initay()
    {
        List<GameUI_Table_NewBonusType> list = new List<GameUI_Table_NewBonusType>();

        GameUI_Table_NewBonusType item1 = new GameUI_Table_NewBonusType();
        item1.InitUI(BonusItem1Transform.gameObject);
        list.Add(item1);

        GameUI_Table_NewBonusType item2 = new GameUI_Table_NewBonusType();
        item2.InitUI(BonusItem2Transform.gameObject);
        list.Add(item2);

        GameUI_Table_NewBonusType item3 = new GameUI_Table_NewBonusType();
        item3.InitUI(BonusItem3Transform.gameObject);
        list.Add(item3);

        GameUI_Table_NewBonusType item4 = new GameUI_Table_NewBonusType();
        item4.InitUI(BonusItem4Transform.gameObject);
        list.Add(item4);

        GameUI_Table_NewBonusType item5 = new GameUI_Table_NewBonusType();
        item5.InitUI(BonusItem5Transform.gameObject);
        list.Add(item5);

        GameUI_Table_NewBonusType item6 = new GameUI_Table_NewBonusType();
        item6.InitUI(BonusItem6Transform.gameObject);
        list.Add(item6);

        GameUI_Table_NewBonusType item7 = new GameUI_Table_NewBonusType();
        item7.InitUI(BonusItem7Transform.gameObject);
        list.Add(item7);

        GameUI_Table_NewBonusType item8 = new GameUI_Table_NewBonusType();
        item8.InitUI(BonusItem8Transform.gameObject);
        list.Add(item8);

        GameUI_Table_NewBonusType item9 = new GameUI_Table_NewBonusType();
        item9.InitUI(BonusItem9Transform.gameObject);
        list.Add(item9);

        GameUI_Table_NewBonusType item10 = new GameUI_Table_NewBonusType();
        item10.InitUI(BonusItem10Transform.gameObject);
        list.Add(item10);

        BonusType = list.ToArray();
    }

    /// <summary>
    /// Button 1 selects lottery_12, button 2 lottery_21 and button 3 lottery_24. Assigning with =
    /// replaces any click handler set earlier instead of adding another.
    /// </summary>
    private void adLiser()
    {
        Btn_1Listener.onClick = SwitchTime12;
        Btn_2Listener.onClick = SwitchTime21;
        Btn_3Listener.onClick = SwitchTime24;
    }

    public UIEventListener Btn_3Listener
    {
        get
        {
            return uicompent.GetEventListener("Btn_3");
        }
    }

    public UIEventListener Btn_1Listener
    {
        get
        {
            return uicompent.GetEventListener("Btn_1");
        }
    }

    public UIEventListener Btn_2Listener
    {
        get
        {
            return uicompent.GetEventListener("Btn_2");
        }
    }
    #endregion

    #region UI事件

    /// <summary>
    /// Always resets the page to lottery_12, whichever list was shown before.
    /// </summary>
    public void OnEnable()
    {
        Debug.Log("UI开启");
        SwitchTime12();
    }

    /// <summary>
    /// Holds a reference to the list currently shown, not a copy of it. It is shared by ClearUI and
    /// RefreshUI and reassigned by each switch.
    /// </summary>
    List<OpNewLotteryConfigs> BONUS;

    public void SwitchTime12(GameObject go=null)
    {
        BONUS = GameNewActivity.Instance.lottery_12;
        Debug.Log("Bonus12:" + BONUS.Count);
        // Clearing first stops tables past the new list's end from keeping old rewards. Moving
        // from an 11-entry list to a 5-entry list leaves tables 5 to 10 empty.
        ClearUI();
        RefreshUI();
    }

    public void SwitchTime21(GameObject go = null)
    {
        BONUS = GameNewActivity.Instance.lottery_21;
        Debug.Log("Bonus21:" + BONUS.Count);
        ClearUI();
        RefreshUI();
    }

    public void SwitchTime24(GameObject go = null)
    {
        BONUS = GameNewActivity.Instance.lottery_24;
        Debug.Log("Bonus24:" + BONUS.Count);
        ClearUI();
        RefreshUI();
    }


    void ClearUI()
    {
        if (BonusType == null)
            return;
        Debug.Log("BonusType.Length:" + BonusType.Length);
        // Clears every table, including those the next refresh will fill again.
        for(int i = 0; i < BonusType.Length; i++)
        {
            BonusType[i].Clear();
        }
    }

    /// <summary>
    /// Fills one table per entry after BONUS[0]: with ten tables, at most BONUS[1] to BONUS[10] are
    /// read, and tables without an entry stay cleared.
    /// </summary>
    void RefreshUI()
    {
        if (BonusType == null)
            return;
        if (BONUS == null || BONUS.Count == 0)
        {
            Debug.LogError("没有奖励数据");
            return;
        }
        // index always equals i + 1, so it steps through the entries after BONUS[0].
        int index = 0;
        // With a list of 4 entries, i runs 0 to 2 and fills tables 1 to 3 from BONUS[1] to
        // BONUS[3]. With a single entry, no table is filled.
        for (int i = 0; i < BonusType.Length && i + 1 < BONUS.Count; i++)
        {
            index++;
            BonusType[i].Insert(BONUS[0], BONUS[index]);
        }
    }


    #endregion
}
