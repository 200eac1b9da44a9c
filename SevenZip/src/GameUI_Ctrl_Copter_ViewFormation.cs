/*
 * Formation view that scales its root in and out with a TweenScale and passes slot clicks to the
 * pet manager. Opening grows the tween from 0.01 to 1, shows the first child and refreshes the
 * slots. Closing runs the tween in reverse, and CloseOver then hides that child once the shrink
 * target is set. Closing also clears the UI manager's open state, and for a player-rank view it
 * reopens the rank screen.
 */
using UnityEngine;

public class GameUI_Ctrl_Copter_ViewFormation : GameUI
{
    public GameUI_Ctrl_Copter_PetManager petManager;
    public GameUI_GameZhengRong_PetDetail petDetail;
    public GameUI_GamePetChoose petChoose;
    public GameUI_Detail_Pet xiangXi;
    public GameUI_GamePeiYang peiYang;
    public GameUI_GameZhuanShen zhuanShen;

    public TweenScale self;

    public ViewFormationType type;

    [HideInInspector]
    public int chooseIndex = -1;
    public string tempTeamCtrlPetId;
    public string changeTeamCtrlPetId = string.Empty;

    public override void Init()
    {
        base.Init();
    }

    private void Awake()
    {
    }

    public override void OpenUI(GameUIType _type)
    {
        base.OpenUI(_type);
        Open();
    }

    public override void CloseUI(GameUIType type)
    {
        base.CloseUI(type);
        this.Close();
        GameUI_MainManager.uiManager.uiAppear = false;
        GameUI_MainManager.uiManager.nowType = GameUIType.NONE;
    }

    #region 开关动画
    void Open()
    {
        this.self.to = new Vector3(1, 1, 1);
        this.self.from = new Vector3(0.01f, 0.01f, 0.01f);
        this.self.enabled = true;
        this.self.gameObject.transform.GetChild(0).gameObject.SetActive(true);
        this.self.Reset();
        this.self.Play(true);
        // Slots are refilled on every open, so team changes made while the view was closed appear.
        this.petManager.Init();
    }

    void Close()
    {
        this.self.from = new Vector3(1, 1, 1);
        this.self.to = new Vector3(0.01f, 0.01f, 0.01f);
        this.self.enabled = true;
        this.self.Reset();
        this.self.Play(true);
    }
    #endregion

    #region UI的显示隐藏
    public override void HideUI()
    {

    }
    public override void AppearUI()
    {

    }
    #endregion

    public void ClickClose()
    {

        CloseUI(GameUIType.NONE);

        // This runs after CloseUI, so the rank screen opens while this view shrinks; TowerRank
        // opens nothing.
        switch (this.type)
        {
            case ViewFormationType.PlayerRank:
                GameUI_Rank.instance.OpenUI(GameUIType.NONE);
                break;
            case ViewFormationType.TowerRank:
                break;
        }
    }

    public void ClickPetCtrl(GameObject obj)
    {
        // This matches the lock test inside ClickOne, which returns null only when locked, so the
        // result below is non-null once this check passes.
        if (GameUI_MainManager.uiManager.beLock == true)
        {
            return;
        }
        ClickResult result = this.petManager.ClickOne(obj);
        switch (result.state)
        {
            case UITeamState.FULL:
                // Only a filled slot records chooseIndex; it stays -1 until one is clicked.
                chooseIndex = result.index;
                break;
            case UITeamState.FREE:
                break;
            case UITeamState.CLOSE:
                break;
        }
    }

    public void ShowHuanZhuang()
    {
        this.HideUI();
    }


    public void CloseOver()
    {
        // The exact float compare holds because Close assigns the same 0.01f literal; after Open,
        // to.x is 1, so nothing is hidden.
        if (this.self.to.x == 0.01f)
        {
            this.self.gameObject.transform.GetChild(0).gameObject.SetActive(false);
        }
    }
}
