/*
 * Hosts a three-page activity window (a main page, a bonus ranking and a personal ranking), each
 * page animated by a TweenScale. InitUI gathers the pages, registers the window with the main
 * controller and opens the main page. Each open method hides the current page and replays the
 * chosen page's tween from its start. It then hands the page object to that page's singleton
 * controller through InitUI, so every switch re-initialises the page. ClickClose closes the
 * window, unregisters it and closes the enclosing activity window.
 */
using UnityEngine;

public class GameUI_Ctrl_Activity_NewFirstSelection : GameUIbase
{
    static private GameUI_Ctrl_Activity_NewFirstSelection ins;

    /// <summary>
    /// Same name-keyed lookup in MonoManager.Ins.methodctorDic as the other panels, so one instance
    /// is shared.
    /// </summary>
    public static GameUI_Ctrl_Activity_NewFirstSelection Ins
    {
        get
        {
            if (ins == null)
            {
                string ctorname = "GameUI_Ctrl_Activity_NewFirstSelection";


                object obj = null;
                if (MonoManager.Ins.methodctorDic.TryGetValue(ctorname, out obj))
                {
                    ins = (GameUI_Ctrl_Activity_NewFirstSelection)obj;
                }
                else
                {
                    ins = new GameUI_Ctrl_Activity_NewFirstSelection();
                    MonoManager.Ins.methodctorDic.Add(ctorname, ins);
                }
            }


            return ins;
        }
    }

    GameUI_Ctrl_Activity_NewFirstSelection() { }


    /// <summary>
    /// Page now shown; null until the first open, hence the null check in each open method.
    /// </summary>
    private TweenScale CurrentPage;
    public TweenScale[] TotalPage;

    public TweenScale GameUI_Page1_MainPageTweenScale
    {
        get
        {
            return uicompent.GetTweenScale("GameUI_Page1_MainPage");
        }
    }
    public TweenScale GameUI_Page2_BonusRankTweenScale
    {
        get
        {
            return uicompent.GetTweenScale("GameUI_Page2_BonusRank");
        }
    }
    public TweenScale GameUI_Page3_PersonalRankTweenScale
    {
        get
        {
            return uicompent.GetTweenScale("GameUI_Page3_PersonalRank");
        }
    }


    /// <summary>
    /// The order fixes the indices the open methods use: 0 main, 1 bonus rank, 2 personal rank.
    /// </summary>
    private void inititems()
    {
        System.Collections.Generic.List<TweenScale> slist = new System.Collections.Generic.List<TweenScale>();
        slist.Add(GameUI_Page1_MainPageTweenScale);
        slist.Add(GameUI_Page2_BonusRankTweenScale);
        slist.Add(GameUI_Page3_PersonalRankTweenScale);
        TotalPage = slist.ToArray();
    }

    static private GameObject mself = null;
    public override void InitUI(GameObject obj)
    {
        // Kept for CloseUI, which closes this root whatever object it is passed.
        mself = obj;
        base.InitUI(obj);
        inititems();
        GameUI_NewMainController.Ins.uiList.Add(this);
        Start();
    }

    public void Start()
    {
        OpenMainPage();
    }

    public void OpenMainPage(GameObject go = null)
    {
        if (CurrentPage != null)
        {
            CurrentPage.gameObject.SetActive(false);
        }
        CurrentPage = TotalPage[0];
        // Reset then Play(true) restarts the scale-in from its start on every open, even when the
        // page was already showing.
        TotalPage[0].Reset();
        TotalPage[0].gameObject.SetActive(true);
        TotalPage[0].Play(true);

        GameUI_Page_NewMainPage.Ins.InitUI(TotalPage[0].gameObject);
    }


    public void OpenBonusPage(GameObject go = null)
    {
        if (CurrentPage != null)
        {
            CurrentPage.gameObject.SetActive(false);
        }
        CurrentPage = TotalPage[1];
        TotalPage[1].Reset();
        TotalPage[1].gameObject.SetActive(true);
        TotalPage[1].Play(true);

        GameUI_Page_NewBonusRank.Ins.InitUI(TotalPage[1].gameObject);
    }


    public void OpenPersonalRankPage(GameObject go = null)
    {
        if (CurrentPage != null)
        {
            CurrentPage.gameObject.SetActive(false);
        }
        CurrentPage = TotalPage[2];
        TotalPage[2].Reset();
        TotalPage[2].gameObject.SetActive(true);
        TotalPage[2].Play(true);

        GameUI_Page_NewPersonalRank.Ins.InitUI(TotalPage[2].gameObject);
    }

    public void Back(GameObject go)
    {
        OpenMainPage();
    }

    /// <summary>
    /// Unloads unused assets and clears the manager's open-menu record before closing; removal from
    /// the main controller's list happens only in ClickClose.
    /// </summary>
    public override void CloseUI(GameObject go)
    {
        Resources.UnloadUnusedAssets();
        if (GameUI_MainManager.uiManager != null)
        {
            GameUI_MainManager.uiManager.mainMenuUIType = GameUIType.NONE;
        }

        base.CloseUI(mself);
    }

    public void ClickClose(GameObject go)
    {
        CloseUI(mself);
        GameUI_NewMainController.Ins.uiList.Remove(this);
        if (GameUI_TotalHuoDong.Ins != null)
        {
            GameUI_TotalHuoDong.Ins.Close();
        }
    }

}
