/*
 * Personal lottery ranking page with ten rows. InitUI builds the rows from the Table1 to Table10
 * children, then clears them and asks GameNewActivity for the ranking. It also registers
 * LotteryRankCallBack under "GetLotteryRank_Game". Asking and showing are split: RefreshUI only
 * sends the request, and the callback fills the rows when the reply arrives. Clear hides every
 * row, so only rows the reply fills become visible again.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUI_Page_NewPersonalRank : GameUIbase
{

    //单例
    static GameUI_Page_NewPersonalRank ins;

    /// <summary>
    /// Creates the instance once and keeps it in MonoManager.Ins.methodctorDic under the class
    /// name. Later reads reuse the stored object.
    /// </summary>
    public static GameUI_Page_NewPersonalRank Ins
    {
        get
        {
            if (ins == null)
            {
                string str = "GameUI_Page_NewPersonalRank";
                object o = null;
                if (MonoManager.Ins.methodctorDic.TryGetValue(str, out o))
                {
                    ins = (GameUI_Page_NewPersonalRank)o;
                }
                else
                {
                    ins = new GameUI_Page_NewPersonalRank();
                    MonoManager.Ins.methodctorDic.Add(str, ins);
                }
            }

            return ins;
        }
    }

    /// <summary>
    /// Rows in rank order, from Table1 to Table10. The array is built by initay and walked by Clear
    /// and LotteryRankCallBack.
    /// </summary>
    public GameUI_Table_NewLotteryRank[] RankTable;

    private static GameObject mself = null;

    public override void InitUI(GameObject obj)
    {
        mself = obj;
        base.InitUI(obj);
        // initay has to run before OnEnable, because the refresh it triggers walks RankTable.
        initay();
        OnEnable();
        MonoManager.Ins.RegCallBack(LotteryRankCallBack, "GetLotteryRank_Game", false);
    }

    #region "界面装配"
    public Transform Table1Transform
    {
        get
        {
            return uicompent.GetTransform("Table1");
        }
    }

    public Transform Table2Transform
    {
        get
        {
            return uicompent.GetTransform("Table2");
        }
    }

    public Transform Table3Transform
    {
        get
        {
            return uicompent.GetTransform("Table3");
        }
    }

    public Transform Table4Transform
    {
        get
        {
            return uicompent.GetTransform("Table4");
        }
    }

    public Transform Table5Transform
    {
        get
        {
            return uicompent.GetTransform("Table5");
        }
    }

    public Transform Table6Transform
    {
        get
        {
            return uicompent.GetTransform("Table6");
        }
    }

    public Transform Table7Transform
    {
        get
        {
            return uicompent.GetTransform("Table7");
        }
    }

    public Transform Table8Transform
    {
        get
        {
            return uicompent.GetTransform("Table8");
        }
    }

    public Transform Table9Transform
    {
        get
        {
            return uicompent.GetTransform("Table9");
        }
    }

    public Transform Table10Transform
    {
        get
        {
            return uicompent.GetTransform("Table10");
        }
    }

    #endregion

    /// <summary>
    /// List position sets the rank a row shows: row i displays reply entry i.
    /// </summary>
    private void initay()
    {
        List<GameUI_Table_NewLotteryRank> list = new List<GameUI_Table_NewLotteryRank>();

        GameUI_Table_NewLotteryRank item1 = new GameUI_Table_NewLotteryRank();
        item1.InitUI(Table1Transform.gameObject);
        list.Add(item1);

        GameUI_Table_NewLotteryRank item2 = new GameUI_Table_NewLotteryRank();
        item2.InitUI(Table2Transform.gameObject);
        list.Add(item2);

        GameUI_Table_NewLotteryRank item3 = new GameUI_Table_NewLotteryRank();
        item3.InitUI(Table3Transform.gameObject);
        list.Add(item3);

        GameUI_Table_NewLotteryRank item4 = new GameUI_Table_NewLotteryRank();
        item4.InitUI(Table4Transform.gameObject);
        list.Add(item4);

        GameUI_Table_NewLotteryRank item5 = new GameUI_Table_NewLotteryRank();
        item5.InitUI(Table5Transform.gameObject);
        list.Add(item5);

        GameUI_Table_NewLotteryRank item6 = new GameUI_Table_NewLotteryRank();
        item6.InitUI(Table6Transform.gameObject);
        list.Add(item6);

        GameUI_Table_NewLotteryRank item7 = new GameUI_Table_NewLotteryRank();
        item7.InitUI(Table7Transform.gameObject);
        list.Add(item7);

        GameUI_Table_NewLotteryRank item8 = new GameUI_Table_NewLotteryRank();
        item8.InitUI(Table8Transform.gameObject);
        list.Add(item8);

        GameUI_Table_NewLotteryRank item9 = new GameUI_Table_NewLotteryRank();
        item9.InitUI(Table9Transform.gameObject);
        list.Add(item9);

        GameUI_Table_NewLotteryRank item10 = new GameUI_Table_NewLotteryRank();
        item10.InitUI(Table10Transform.gameObject);
        list.Add(item10);

        RankTable = list.ToArray();
    }

    /// <summary>
    /// Public and also called from InitUI. Each call clears the rows and sends a new ranking
    /// request.
    /// </summary>
    public void OnEnable()
    {
        Debug.Log("GameUI_Page_PersonalRank"+" 开启");
        RefreshUI();
    }

    public void OnDisable()
    {
        Debug.Log("GameUI_Page_PersonalRank" + " 关闭");
    }

    /// <summary>
    /// Rows are hidden before the request, so a reply with fewer entries than before leaves the
    /// rows it does not reach hidden.
    /// </summary>
    void RefreshUI()
    {
        Clear();
        GameNewActivity.Instance.GetLotteryRank();
    }

    private void Clear()
    {
        for(int i = 0; i < RankTable.Length; i++)
        {
            RankTable[i].Clear();
        }
    }

    /// <summary>
    /// Expects da[0] to be the ranking list, in display order. A reply of 3 entries shows rows 1 to
    /// 3, and rows 4 to 10 stay hidden.
    /// </summary>
    private void LotteryRankCallBack(params object[] da)
    {
        List<GetNewLotteryRankFeedBack> lotteryRank = (List<GetNewLotteryRankFeedBack>)da[0];
        for(int i = 0; i < lotteryRank.Count; i++)
        {
            // Insert sets the name and count and makes the row visible again.
            RankTable[i].Insert(lotteryRank[i].name, lotteryRank[i].lottery);
        }
    }

}
