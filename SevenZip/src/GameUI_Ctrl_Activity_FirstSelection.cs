/*
 * Switches between three tweened pages in TotalPage: index 0 is the main page, 1 the bonus page
 * and 2 the personal rank page. Opening a page hides the one opened before it. Awake runs Init and
 * publishes the static Instance, and Start shows the main page. Close tears down this panel and
 * then the GameUI_TotalHuoDong container if one exists.
 */
using UnityEngine;

public class GameUI_Ctrl_Activity_FirstSelection : GameUI
{
    public static GameUI_Ctrl_Activity_FirstSelection Instance = null;

    /// <summary>
    /// The page shown last, or null before the first open. Each Open method hides it before showing
    /// its own page.
    /// </summary>
    TweenScale CurrentPage;
    public TweenScale[] TotalPage;

    void Awake()
    {
        Init();
        Instance = this;
    }

    void Start()
    {
        OpenMainPage();
    }

   public void OpenMainPage()
    {

        // Reset rewinds the tween so that Play(true) replays the opening animation from its start.
        // Reopening the same page hides it and shows it again.
        if(CurrentPage != null) CurrentPage.gameObject.SetActive(false);
        CurrentPage = TotalPage[0];
        TotalPage[0].Reset();
        TotalPage[0].gameObject.SetActive(true);
        TotalPage[0].Play(true);
    }

    public void OpenBonusPage()
    {
        if (CurrentPage != null) CurrentPage.gameObject.SetActive(false);
        CurrentPage = TotalPage[1];
        TotalPage[1].Reset();
        TotalPage[1].gameObject.SetActive(true);
        TotalPage[1].Play(true);
    }

    public void OpenPersonalRankPage()
    {
        if (CurrentPage != null) CurrentPage.gameObject.SetActive(false);

        CurrentPage = TotalPage[2];
        TotalPage[2].Reset();
        TotalPage[2].gameObject.SetActive(true);
        TotalPage[2].Play(true);
    }
    
    public void Back()
    {
        OpenMainPage();
    }

    #region UI close
    public override void CloseUI(GameUIType type)
    {
        base.CloseUI(type);
        CancelInvoke("CheckTime");
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Destroy inside CloseUI takes effect at the end of the frame, so the container close below
    /// still runs.
    /// </summary>
    public void Close()
    {
        CloseUI(GameUIType.NONE);

        if(GameUI_TotalHuoDong.Ins != null)
        {
            GameUI_TotalHuoDong.Ins.Close();
        }
    }
    #endregion
}
