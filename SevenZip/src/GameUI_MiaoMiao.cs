/*
 * Drives the lucky-cat panel. It shows how many uses remain, how many coins a use gives, and
 * whether the next use is free or costs gems. ZhaoCai reads the clicked button's name to choose a
 * single or multiple use, checks the allowance and the gems, and either asks GameLuckyCat to
 * perform it or shows a confirm dialog. The success handlers registered in InitCallBack refresh
 * the labels and spawn a coin effect that is destroyed five seconds later. Awake stores the
 * instance and Start calls OpenUI, which fills the labels. CloseUI destroys the panel and unloads
 * unused assets.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameUI_MiaoMiao : GameUI {

    public static GameUI_MiaoMiao Ins;

    public UILabel leftCountLabel;
    public UILabel canGetCoinCountLabel;
    public UILabel costPriceLabel;
    public GameObject freeObj;
    public GameObject costObj;
    public GameObject oncePrefabObj;
    public GameObject multiPrefabObj;
    public GameObject vipLabel;

    private bool isPlayParticleSys = false;

    private GameObject sysObj;

	void Awake() {
        Ins = this;

        this.PlayerUIAnimation();

        // The VIP label is shown only when GetVipLock returns true.
        if (PELTERIA_Helper.GetVipLock()) {
            vipLabel.SetActive(true);
        }
        else {
            vipLabel.SetActive(false);
        }
    }

    public void Release() {
        this.freeObj = null;
        this.costObj = null;
    }

    void Update() {
    }

    public override void OpenUI(GameUIType _type) {
        base.OpenUI(_type);
        this.InitData();
    }

    /// <summary>
    /// Releases the atlas and the held references, destroys the panel, then unloads unused assets
    /// and forces a garbage collection.
    /// </summary>
    public override void CloseUI(GameUIType type) {
        base.CloseUI(type);
        GameTools.ReleaseAtlas(base.gameObject);
        this.Release();
        Destroy(base.gameObject);

        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    public override void InitCallBack() {
        base.InitCallBack();
        GameLuckyCat.Instance.gameMiaoMiaoZhaoCaiOnceOkCallBack += HandlegameMiaoMiaoZhaoCaiOnceOkCallBack;
        GameLuckyCat.Instance.gameMiaoMiaoZhaoCaiMulOkCallBack += HandlegameMiaoMiaoZhaoCaiMulOkCallBack;
    }

    public override void UnitCallBack() {
        base.UnitCallBack();
        GameLuckyCat.Instance.gameMiaoMiaoZhaoCaiOnceOkCallBack -= HandlegameMiaoMiaoZhaoCaiOnceOkCallBack;
        GameLuckyCat.Instance.gameMiaoMiaoZhaoCaiMulOkCallBack -= HandlegameMiaoMiaoZhaoCaiMulOkCallBack;
    }

    /// <summary>
    /// Also closes the GameUI_TotalHuoDong panel when one exists.
    /// </summary>
    public void ClickClose() {
        CloseUI(GameUIType.NONE);
        if (null != GameUI_TotalHuoDong.Ins) {
            GameUI_TotalHuoDong.Ins.Close();
        }
    }

    void Start() {
        OpenUI(GameUIType.NONE);
    }

    void InitData() {
        int vipCount = ClientVipData.Instance.GetMiaoMiaoCanZhaoCaiCount();
        int hasCount = GameLuckyCat.Instance.hasMiaoMiaoCount;
        // Remaining uses over the total allowance. For example, an allowance of 10 with 3 used
        // shows "7/10".
        leftCountLabel.text = (vipCount - hasCount) + "/" + vipCount;

        this.canGetCoinCountLabel.text = ClientLuckyCat.Instance.GetMiaoMiaoCanGetCoinCount().ToString();
        // A free use hides the cost group. Otherwise the gem price is shown.
        if (ClientLuckyCat.Instance.GetMiaoMiaoIfCanFreeZhaoCai()) {
            this.freeObj.SetActive(true);
            this.costObj.SetActive(false);
        }
        else {
            this.freeObj.SetActive(false);
            this.costObj.SetActive(true);
            this.costPriceLabel.text = ClientLuckyCat.Instance.GetMiaoMiaoZhaoCaiPrice().ToString();
        }
    }

    public void ZhaoCai(GameObject obj) {

        int vipCount = ClientVipData.Instance.GetMiaoMiaoCanZhaoCaiCount();
        int hasCount = GameLuckyCat.Instance.hasMiaoMiaoCount;

        // With no uses left (zero or below) it shows a notice and does nothing more.
        if (vipCount - hasCount <= 0) {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.ALL, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_210));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            return;
        }

        // The first character of the clicked object's name must be a digit, or int.Parse throws. A
        // name starting with '0' means a single use, and any other digit means a multiple use.
        int zhaocaiType = int.Parse(obj.name.Substring(0, 1));

        int needGem = 0;
        if (zhaocaiType == 0) {
            needGem = ClientLuckyCat.Instance.GetMiaoMiaoZhaoCaiPrice();
            // An equal gem count is enough. A shortfall only shows a notice here.
            if (GamePlayer.Instance.data.gem >= needGem) {
                GameLuckyCat.Instance.MiaoMiaoZhaoCaiOnce();
            }
            else {
                GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.ALL, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_211));
                GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            }
        }
        else {
            // A multiple use covers every remaining use, capped at 10. With 14 left it asks for
            // 10, and with 6 left it asks for 6.
            int multiZhaoCaiTime = vipCount - hasCount;
            if (multiZhaoCaiTime > 10)
                multiZhaoCaiTime = 10;
            needGem = ClientLuckyCat.Instance.GetMiaoMiaoMultiZhaoCaiPrice(multiZhaoCaiTime);
            if (GamePlayer.Instance.data.gem >= needGem) {
                // The prompt text is the gem cost, a localized fragment, the number of uses, then
                // a second localized fragment.
                string alertInfo = needGem + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_213) + multiZhaoCaiTime + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_214);
                GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.ALL, alertInfo);
                GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
                // The actual request is sent only when the confirm dialog reports a click.
                // HandleConfirmZhaoCai unsubscribes itself when that happens.
                GameUI_Confirm.Ins.clickConfirmCallBack += HandleConfirmZhaoCai;
            }
            else {
                GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.ALL, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_211));
                GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
                // With too few gems, confirming closes this panel and opens the charge screen.
                GameUI_Confirm.Ins.clickConfirmCallBack += HandleclickConfirmCallBack;
            }
        }
    }

    void HandleclickConfirmCallBack() {
        // Unsubscribes first so one confirm click triggers this handler only once.
        GameUI_Confirm.Ins.clickConfirmCallBack -= HandleclickConfirmCallBack;
        CloseUI(GameUIType.NONE);

        Game_Con_Charge.Ins.InstanceUIObj();
    }

    void HandleConfirmZhaoCai() {
        // Unsubscribes before sending, so each confirmation sends exactly one multiple-use
        // request.
        GameUI_Confirm.Ins.clickConfirmCallBack -= HandleConfirmZhaoCai;
        GameLuckyCat.Instance.MiaoMiaoZhaoCaiMul();
    }

    void HandlegameMiaoMiaoZhaoCaiOnceOkCallBack() {
        this.InitData();
        this.PlayCoins(MiaoMiaoZhaoCaiType.ONCE);
    }

    /// <summary>
    /// Refreshes the counts from the updated data, then plays the larger coin effect.
    /// </summary>
    void HandlegameMiaoMiaoZhaoCaiMulOkCallBack(int count) {
        this.InitData();
        this.PlayCoins(MiaoMiaoZhaoCaiType.MULTI);
    }

    void PlayCoins(MiaoMiaoZhaoCaiType type) {

        this.isPlayParticleSys = true;

        switch (type) {
            case MiaoMiaoZhaoCaiType.ONCE:
                // Each success spawns a fresh copy of the effect prefab, which is removed by
                // DestroyObj.
                GameObject oncePrefab = Instantiate(this.oncePrefabObj) as GameObject;
                oncePrefab.SetActive(true);
                StartCoroutine(this.DestroyObj(oncePrefab));
                break;
            case MiaoMiaoZhaoCaiType.MULTI:
                GameObject multiPrefab = Instantiate(this.multiPrefabObj) as GameObject;
                multiPrefab.SetActive(true);
                StartCoroutine(this.DestroyObj(multiPrefab));
                break;
        }
    }

    /// <summary>
    /// Waits five seconds, then destroys the effect unless Unity already destroyed it, in which
    /// case the null check is false.
    /// </summary>
    IEnumerator DestroyObj(GameObject myObj) {
        yield return new WaitForSeconds(5);
        if (myObj != null) {
            Destroy(myObj);
        }
        yield return 1;
    }
}
