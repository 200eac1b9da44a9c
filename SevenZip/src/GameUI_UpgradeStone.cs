/*
 * Hosts the stone upgrade panel. OpenUpgradePanel stores the stone and the entry it came from,
 * then OpenUI shows the first child and initialises GameUI_Ctrl_UpgradeStone with that stone.
 * After a successful upgrade from GameStone, the controller is initialised again with the same
 * stone. Close clears the stone selections before destroying the page.
 */
using UnityEngine;

public class GameUI_UpgradeStone : GameUI {
    public static GameUI_UpgradeStone instance;

    public GameStoneCtrl stone;

    //是从哪个的入口打开强化界面
    public StoneFromType stoneFromType;

    void Awake() {
        instance = this;
        InitCallBack();
    }

    void Release() {
        GameUI_Ctrl_UpgradeStone.instance.Release();
    }

    public void OpenUpgradePanel(GameStoneCtrl stone, StoneFromType _type) {
        this.stone = stone;
        stoneFromType = _type;
        Debug.Log("GameUI_UpgradeStone:" + stoneFromType);
        OpenUI(GameUIType.NONE);
    }

    public override void OpenUI(GameUIType _type) {
        base.OpenUI(_type);
        Open();
        PlayerUIAnimation();
    }

    public override void CloseUI(GameUIType _type) {
        base.CloseUI(_type);
        GameTools.ReleaseAtlas(gameObject);
        Release();
        Destroy(gameObject);
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// HideUI and AppearUI only toggle activity, so the stone, the source and the selections
    /// survive, unlike CloseUI, which destroys the object.
    /// </summary>
    public override void HideUI() {
        base.HideUI();
        gameObject.SetActive(false);
    }

    public override void AppearUI() {
        base.AppearUI();
        gameObject.SetActive(true);
    }

    public override void InitCallBack() {      
        GameStone.Instance.gameUpgradeStoneOKCallBack += new GameStone.GameUpgradeStoneOKCallBack(ClickUpgrateOKCallBack);
        GameStone.Instance.gameUpgradeStoneErrorCallBack += ClickUpgrateErrorCallBack;
    }

    public override void UnitCallBack() {       
        GameStone.Instance.gameUpgradeStoneOKCallBack -= new GameStone.GameUpgradeStoneOKCallBack(ClickUpgrateOKCallBack);
        GameStone.Instance.gameUpgradeStoneErrorCallBack -= ClickUpgrateErrorCallBack;
    }

    public void Open() {
        gameObject.transform.GetChild(0).gameObject.SetActive(true);
        GameUI_Ctrl_UpgradeStone.instance.Init(stone);
    }

    public void Close() {
        GameUI_CallBack.Instance.CloseUpgradeStonePanel(stoneFromType);

        //关闭时清空强化列表
        foreach (GameStoneCtrl choosenGameStone in GameUI_Ctrl_UpgradeStone.instance.choosenGameStones) {
            if (choosenGameStone != null) {
                choosenGameStone.isChoose = false;
            }
        }

        CloseUI(GameUIType.NONE);
    }

    /// <summary>
    /// Refreshes the controller with the same stone reference after a successful upgrade.
    /// </summary>
    void ClickUpgrateOKCallBack() {       
        GameUI_Ctrl_UpgradeStone.instance.Init(stone);
    }

    void ClickUpgrateErrorCallBack(GameErrorType _type) {
    }

    public void UpgradePanelUpgrade() {
          
    }

}
