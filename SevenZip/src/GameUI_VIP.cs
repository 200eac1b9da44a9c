/*
 * Shows the VIP page, opening itself on its first frame and initialising GameUI_Ctrl_Vip. Closing
 * resets the main manager's visible-UI state, calls GameUIAppear, then releases the atlas and
 * destroys the page.
 */
using UnityEngine;

public class GameUI_VIP : GameUI {

    public static GameUI_VIP instance;

    public TweenScale self;

    void Awake() {
        instance = this;
    }

    void Start() {
        OpenUI(GameUIType.NONE);
    }

    public override void Init() {
        base.Init();
    }

    public override void OpenUI(GameUIType _type) {
        base.OpenUI(_type);
        GameUI_Ctrl_Vip.instance.Init();
    }

    public void ClickClose() {
        CloseUI(GameUIType.NONE);
    }

    public override void CloseUI(GameUIType type) {
        base.CloseUI(type);

        // Records that no main UI page is showing before GameUIAppear runs.
        GameUI_MainManager.uiManager.uiAppear = false;
        GameUI_MainManager.uiManager.nowType = GameUIType.NONE;
        GameUI_CallBack.Instance.GameUIAppear();

        GameTools.ReleaseAtlas(gameObject);
        Destroy(gameObject);
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    public override void InitCallBack() {
        base.InitCallBack();
    }
}
