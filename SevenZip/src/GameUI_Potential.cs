/*
 * Handles one card's potential screen; the card id is given through the static cardId. ClickCheck
 * needs item it_ql002 in the item data, then checks gold in normal mode or gems in gem mode, and
 * requests a check from GameCards. The check result is previewed through the manager and swaps the
 * Check button for Confirm and Cancel. Confirm sends a confirm request whose callback resets the
 * buttons, while Cancel resets them locally. Close raises closePotentialCallBack, clears the
 * references and the shared PrefabPet list, and destroys the object.
 */
using UnityEngine;

public class GameUI_Potential : GameUI {

    public static GameUI_Potential Ins;

    public delegate void ClosePotentialCallBack();
    public event ClosePotentialCallBack closePotentialCallBack;

    public GameUI_Ctrl_PotentialManager manager;
    public bool normal;
    public UISprite normalTag;
    public UISprite gemTag;
    public GameObject btn_Potential;
    public GameObject btn_Confirm;
    public GameObject btn_Cancel;

    /// <summary>
    /// Must be set before the panel is created, because Awake's Init copies it into the manager.
    /// </summary>
    public static string cardId;
    // Use this for initialization

    void Awake() {
        // Ins is assigned last, after the callbacks, the animation and Init.
        this.InitCallBack();

        this.PlayerUIAnimation();

        this.Init();

        Ins = this;
    }

    #region Override

    void Clear() {
        this.normalTag = null;
        this.gemTag = null;
        this.btn_Potential = null;

        this.btn_Confirm = null;
        this.btn_Cancel = null;

        this.manager.Clear();

        // Nulls every entry, then empties the PrefabPet list held by HxSingleton<HxIO>, which
        // affects every other user of that list.
        for (int i = 0; i < HxSingleton<HxIO>.Ins.PrefabPet.Count; i++) {
            HxSingleton<HxIO>.Ins.PrefabPet[i] = null;
        }

        HxSingleton<HxIO>.Ins.PrefabPet.Clear();
    }

    public override void Init() {
        this.manager.cardId = cardId;
        btn_Potential.SetActive(true);
        btn_Confirm.SetActive(false);
        btn_Cancel.SetActive(false);
        normalTag.enabled = true;
        gemTag.enabled = false;
        normal = true;
        manager.Init();
    }

    #region CallBack

    public override void InitCallBack() {
        GameCards.Instance.gameCardCheckPotentialCallBack += CheckCallBack;
        GameCards.Instance.gameCardConfirmPotentialCallBack += ConfirmCallBack;
        GameUI_CallBack.Instance.gameUIHideCallBack += CloseUICallBack;
    }

    public override void UnitCallBack() {
        GameCards.Instance.gameCardCheckPotentialCallBack -= CheckCallBack;
        GameCards.Instance.gameCardConfirmPotentialCallBack -= ConfirmCallBack;
        GameUI_CallBack.Instance.gameUIHideCallBack -= CloseUICallBack;
    }
    #endregion

    public override void CloseUI(GameUIType type) {
        this.Close();
    }
    #endregion

    public void Close() {

        if (null != closePotentialCallBack) {
            closePotentialCallBack();
        }

        this.Clear();
        Destroy(base.gameObject);
    }

    public void ClickCheck() {

        if (GameItemData.Instance.datas.ContainsKey("it_ql002")) {
            if (normal) {
                // The required gold is parsed from the label text, and an equal amount counts as
                // too little. For example, a need of 500 with exactly 500 gold still opens the
                // shortage screen.
                if (int.Parse(manager.needGold.text) >= GamePlayer.Instance.data.money) {
                    GameUI_Con_Other_FastTurn.type = FastTurnType.MoneyNotEnough;
                    GameUI_Con_Other_FastTurn.Ins.InstanceUIObj();
                    return;
                } else {
                    // Normal mode passes 4 and gem mode passes 3 as the second argument.
                    GameCards.Instance.CardCheckPotential(cardId, 4);
                }
            } else {
                // Gem mode needs at least 2 gems.
                if (GamePlayer.Instance.data.gem >= 2) {
                    GameCards.Instance.CardCheckPotential(cardId, 3);
                } else {
                    //钻石不足
                    GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_216));
                    GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
                }
            }
        } else {
            // Without item it_ql002, neither mode is tried and the item shortage screen opens.
            GameUI_Con_Other_FastTurn.type = FastTurnType.TrpNotEnough;
            GameUI_Con_Other_FastTurn.Ins.InstanceUIObj();
        }
    }

    /// <summary>
    /// A UI hide broadcast from GameUI_CallBack closes this panel.
    /// </summary>
    private void CloseUICallBack() {
        this.CloseUI(GameUIType.NONE);
    }

    public void CheckCallBack(int pt,int pd,int md) {
        this.manager.Init();
        // The three values returned by the check are handed to the manager to preview the change
        // before it is confirmed.
        this.manager.SetChange(pt, pd, md);
        manager.render.RenderPotential();
        btn_Potential.SetActive(false);
        btn_Confirm.SetActive(true);
        btn_Cancel.SetActive(true);

        GameUI_CallBack.Instance.GamePetPotential();
    }

    public void ClickConfirm() {
        GameCards.Instance.CardConfirmPotential(cardId);
    }

    /// <summary>
    /// Discards the preview by re-initializing the manager. No request is sent.
    /// </summary>
    public void ClickCancel() {
        this.btn_Potential.SetActive(true);
        this.btn_Confirm.SetActive(false);
        this.btn_Cancel.SetActive(false);
        this.manager.Init();
    }

    /// <summary>
    /// Runs after the confirm request succeeds. It redraws from the updated card and restores the
    /// Check button.
    /// </summary>
    public void ConfirmCallBack() {
        this.manager.Init();
        btn_Potential.SetActive(true);
        btn_Confirm.SetActive(false);
        btn_Cancel.SetActive(false);
    }

    public void ClickNormalCheckBox() {
        normalTag.enabled = true;
        gemTag.enabled = false;
        normal = true;
    }

    public void ClickGemCheckBox() {
        normalTag.enabled = false;
        gemTag.enabled = true;
        normal = false;
    }
}
