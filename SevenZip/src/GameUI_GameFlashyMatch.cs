/*
 * Shows the flashy match entries with the remaining attempts out of 3, and handles entering a
 * match and buying extra attempts. Awake registers the ServerBattle callbacks, then Init copies
 * the entries from ClientBattleData into list_ClientFlashy and InitData binds them to the fixed
 * pool of row controls in list_Flashy. With seven or more entries, Update calls CheckPos every
 * frame. CheckPos moves the top or bottom row to the other end as the list scrolls past
 * triggerObj, so seven rows can show any number of entries. Buying attempts runs a chain of
 * confirm, charge and server callbacks, each of which removes its own subscriptions once it fires.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameUI_GameFlashyMatch : GameUI
{
    public static GameUI_GameFlashyMatch Ins;
    #region 界面基本方法

    public GameObject root;
    public override void AppearUI()
    {
        base.AppearUI();
        root.SetActive(true);
    }
    public override void HideUI()
    {
        base.HideUI();
        root.SetActive(false);
    }
    /// <summary>
    /// Removes the server callbacks before destroying the panel so ServerBattle keeps no handlers
    /// on a destroyed object, then clears the HxIO icon cache and frees unused assets.
    /// </summary>
    public override void CloseUI(GameUIType type)
    {
        base.CloseUI(type);
        UnitCallBack();
        Destroy(this.gameObject);
        HxSingleton<HxIO>.Ins.ICON.Clear();
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    public override void OpenUI(GameUIType _type)
    {
        base.OpenUI(_type);
    }

    public override void InitCallBack()
    {
        base.InitCallBack();
        ServerBattle.Instance.serverEnterFlashyMatchCallBack += new ServerBattle.ServerEnterFlashyMatchCallBack(this.HandleserverEnterFlashyMatchCallBack);
        ServerBattle.Instance.serverFlashyMatchOverCallBack += new ServerBattle.ServerFlashyMatchOverCallBack(this.HandleserverFlashyMatchOverCallBack);
    }
    public override void UnitCallBack()
    {
        base.UnitCallBack();
        ServerBattle.Instance.serverEnterFlashyMatchCallBack -= new ServerBattle.ServerEnterFlashyMatchCallBack(this.HandleserverEnterFlashyMatchCallBack);
        ServerBattle.Instance.serverFlashyMatchOverCallBack -= new ServerBattle.ServerFlashyMatchOverCallBack(this.HandleserverFlashyMatchOverCallBack);
    }

    public override void Init()
    {
        base.Init();

        // Row spacing, taken as the local y gap between the first two rows, so list_Flashy needs
        // at least two rows; CheckPos moves a row by seven times this to wrap it around.
        offect = list_Flashy[0].gameObject.transform.localPosition.y - list_Flashy[1].gameObject.transform.localPosition.y;

        list_ClientFlashy = new List<ClientFlashyMatchCtrl>();

        matchCount = ServerBattle.Instance.matchCount;

        label_HitCount.text = matchCount.ToString() + "/3";

        // Entries are stored in the dictionary's enumeration order, and row i initially shows
        // list_ClientFlashy[i].
        foreach (string battleId in ClientBattleData.Instance.flashy_Datas.Keys)
        {
            ClientFlashyMatchCtrl data = ClientBattleData.Instance.flashy_Datas[battleId];
            list_ClientFlashy.Add(data);
        }
        InitData();
    }

    /// <summary>
    /// Removes every "Ba" and subtracts 10000 from the number left, e.g. "Ba10003" gives 3;
    /// int.Parse throws if the remainder is not a plain integer.
    /// </summary>
    private int GetBattleIndex(string battleID)
    {
        string strId = battleID.Replace("Ba", string.Empty);
        int ID = int.Parse(strId) - 10000;
        return ID;
    }

    #endregion
    public UILabel label_HitCount;

    public bool needChange = false;

    public GameObject triggerObj;

    public List<GameUI_Ctrl_FlashyMatch> list_Flashy;

    /// <summary>
    /// Callbacks are registered and data bound in Awake, before the first Update, so offect and
    /// list_ClientFlashy are ready when CheckPos first runs.
    /// </summary>
    private void Awake()
    {
        Ins = this;
        InitCallBack();
        Init();
        PlayerUIAnimation();
    }
    public float offect;

    void Update()
    {
        if (needChange)
        {
            CheckPos();
        }
    }

    private int matchCount;

    private List<ClientFlashyMatchCtrl> list_ClientFlashy;

    public void InitData()
    {
        // Recycling is switched on only with seven or more entries, because CheckPos treats rows 0
        // and 6 as the ends of a seven-row window and with fewer entries those rows hold no data.
        if (list_ClientFlashy.Count >= 7)
        {
            needChange = true;
        }
        else
        {
            needChange = false;
        }

        int showCount = list_ClientFlashy.Count;
        // Row i gets entry i while entries remain and surplus rows are hidden, e.g. 4 entries and
        // 7 rows leaves rows 4 to 6 inactive; CheckPos relies on each row's index matching its
        // entry position.
        for (int i = 0; i < list_Flashy.Count; i++)
        {
            if (i <= showCount - 1)
            {
                list_Flashy[i].InitData(list_ClientFlashy[i]);
                list_Flashy[i].gameObject.SetActive(true);
            }
            else
            {
                list_Flashy[i].gameObject.SetActive(false);
            }
        }
    }

    public void CheckPos()
    {
        GameObject otop = list_Flashy[0].gameObject;
        GameObject obutt = list_Flashy[6].gameObject;
        // ttop and tbutt are the world-space heights of the top and bottom rows above the trigger,
        // so their sum is twice the window centre's offset; past 150 either way, i.e. the centre
        // 75 units off, one row is wrapped.
        float ttop = otop.transform.position.y - triggerObj.transform.position.y;
        float tbutt = obutt.transform.position.y - triggerObj.transform.position.y;
        float sum = ttop + tbutt;
        if (sum < -150f)
        {
            // Moves the bottom row one window height (7 × offect) above the top, makes it first in
            // list_Flashy and rebinds it seven entries back, e.g. rows showing 3 to 9 then show 2
            // to 8; skipped when the top row already shows entry 0.
            if (!Topest())
            {
                list_Flashy[6].gameObject.transform.localPosition = list_Flashy[6].gameObject.transform.localPosition + new Vector3(0f, offect * 7f, 0f);
                GameUI_Ctrl_FlashyMatch temp = list_Flashy[6];
                list_Flashy.RemoveAt(6);
                list_Flashy.Insert(0, temp);

                temp.index -= 7;
                temp.InitData(list_ClientFlashy[temp.index]);
            }

        }
        else if (sum > 150f)
        {
            // Mirror case: the top row moves below the bottom and takes the entry seven ahead,
            // unless the bottom row already shows the last entry.
            if (!Butest())
            {
                list_Flashy[0].gameObject.transform.localPosition = list_Flashy[0].gameObject.transform.localPosition - new Vector3(0f, offect * 7f, 0f);
                GameUI_Ctrl_FlashyMatch temp = list_Flashy[0];
                list_Flashy.RemoveAt(0);
                list_Flashy.Add(temp);

                temp.index += 7;
                temp.InitData(list_ClientFlashy[temp.index]);

            }
        }
    }

    public bool Topest()
    {
        if (list_Flashy[0].index == 0)
            return true;

        return false;
    }
    /// <summary>
    /// True when row 6, the bottom of the window, holds the last entry, which keeps CheckPos from
    /// reading past the end of list_ClientFlashy.
    /// </summary>
    public bool Butest()
    {
        if (list_Flashy[6].index == list_ClientFlashy.Count - 1)
            return true;

        return false;
    }

    private void Close()
    {
        CloseUI(GameUIType.NONE);
    }

    public void EnterFlashyMatch(string matchId, int useSt)
    {
        // With no attempts left a message is shown, and with too little stamina the quick-buy
        // panel opens for Milk; only otherwise is the server asked, and the scene load waits for
        // its callback.
        if (ServerBattle.Instance.matchCount < 1)
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_161));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            return;
        }

        if (ServerPlayer.Instance.data.stamina < useSt)
        {
            GameUI_Con_Other_FastBuy.type = ItemUseType.Milk;
            GameUI_Con_Other_FastBuy.Ins.InstanceUIObj();
            return;

        }

        ServerBattle.Instance.EnterFlashyMatch(matchId);


    }

    private void HandleserverEnterFlashyMatchCallBack()
    {
        PELTERIA_SceneManager.Ins.BeginLoadFightScene(SceneManager.SCENE.Match, FightType.None);
    }

    private void HandleserverFlashyMatchOverCallBack(List<DropCtrl> drop, int addExp, int addGold, int addLevel, int subST)
    {
        // After a match only the remaining attempt count is refreshed; drops, experience, gold,
        // level and stamina are not shown here.
        matchCount = ServerBattle.Instance.matchCount;

        label_HitCount.text = matchCount.ToString() + "/3";
    }

    private void ClickBuyCount()
    {
        int vipLv = GamePlayer.Instance.data.vipLevel;
        int maxBuyCount = ClientVipData.Instance.GetFlashyMatchBuyCount(vipLv);

        // The price is the table entry at the current purchase count; once purchases run past the
        // table, buyCountUseGems keeps its previous value, which starts at 0.
        int[] counts = ClientBattleData.Instance.flashy_Price.ToArray();
        if (ServerBattle.Instance.matchBuyCount < counts.Length)
        {
            buyCountUseGems = counts[ServerBattle.Instance.matchBuyCount];
        }

        // At the VIP limit, searches levels from the player's own up to 10 for the first that
        // allows more purchases and shows it with the price; if none does, a plain message is
        // shown and no purchase is offered.
        if (maxBuyCount <= ServerBattle.Instance.matchBuyCount)
        {
            int patternId = 0;
            for (int i = GamePlayer.Instance.data.vipLevel; i <= 10; i++)
            {
                if (ClientVipData.Instance.GetFlashyMatchBuyCount(i) > maxBuyCount)
                {
                    patternId = i;
                    break;
                }
            }

            if (patternId > 0)
            {
                GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER,
                    ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_317) +
                    patternId.ToString() +
                    ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_104) +
                    buyCountUseGems.ToString() +
                    ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_270));
                GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            }
            else
            {
                GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_106));
                GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            }

            return;
        }

        GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.ALL, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_107) + buyCountUseGems.ToString() + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_271));
        GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
        // Both handlers remove both subscriptions, so whichever button is pressed only one of them
        // runs, and only once.
        GameUI_Confirm.Ins.clickConfirmCallBack += this.ConfirmBuyCountCallBack;
        GameUI_Confirm.Ins.clickCancelCallBack += this.HandleclickCancelCallBack;

    }

    private void HandleclickCancelCallBack()
    {
        GameUI_Confirm.Ins.clickConfirmCallBack -= this.ConfirmBuyCountCallBack;
        GameUI_Confirm.Ins.clickCancelCallBack -= this.HandleclickCancelCallBack;
    }

    public void ConfirmBuyCountCallBack()
    {
        GameUI_Confirm.Ins.clickConfirmCallBack -= this.ConfirmBuyCountCallBack;
        GameUI_Confirm.Ins.clickCancelCallBack -= this.HandleclickCancelCallBack;
        // Gems are checked on the client against the price set in ClickBuyCount; with too few, the
        // charge dialog opens instead of a server request.
        if (GamePlayer.Instance.data.gem >= buyCountUseGems)
        {
            ServerBattle.Instance.serverBuyFlashyMatchOKCallBack += new ServerBattle.ServerBuyFlashyMatchOKCallBack(HandleserverFlashyMatchBuyOKCallBack);
            ServerBattle.Instance.BuyFlashyMatchCount();
        }
        else
        {
            Game_Con_ChargeDialog.Ins.InstanceUIObj();
            GameUI_CallBack.Instance.gameChargeDialogOkCallBack += new GameUI_CallBack.GameChargeDialogOkCallBack(this.HandlegameChargeDialogOkCallBack);
            GameUI_CallBack.Instance.gameChargeDialogCloseCallBack += new GameUI_CallBack.GameChargeDialogCancelCallBack(this.HandlegameChargeDialogCloseCallBack);
        }
    }

    private void HandlegameChargeDialogCloseCallBack()
    {
        GameUI_CallBack.Instance.gameChargeDialogOkCallBack -= new GameUI_CallBack.GameChargeDialogOkCallBack(this.HandlegameChargeDialogOkCallBack);
        GameUI_CallBack.Instance.gameChargeDialogCloseCallBack -= new GameUI_CallBack.GameChargeDialogCancelCallBack(this.HandlegameChargeDialogCloseCallBack);
    }

    /// <summary>
    /// Going on to charge hides this panel and waits for the charge panel to close before showing
    /// it again; closing the dialog only drops the subscriptions.
    /// </summary>
    private void HandlegameChargeDialogOkCallBack()
    {
        GameUI_CallBack.Instance.gameChargeDialogOkCallBack -= new GameUI_CallBack.GameChargeDialogOkCallBack(this.HandlegameChargeDialogOkCallBack);
        GameUI_CallBack.Instance.gameChargeDialogCloseCallBack -= new GameUI_CallBack.GameChargeDialogCancelCallBack(this.HandlegameChargeDialogCloseCallBack);
        this.HideUI();
        GameUI_CallBack.Instance.gameChargePanelCloseCallback += new GameUI_CallBack.GameChargePanelCloseCallback(this.HandlegameChargePanelCloseCallback);
    }

    private void HandlegameChargePanelCloseCallback()
    {
        GameUI_CallBack.Instance.gameChargePanelCloseCallback -= new GameUI_CallBack.GameChargePanelCloseCallback(this.HandlegameChargePanelCloseCallback);
        this.AppearUI();
    }

    private void HandleserverFlashyMatchBuyOKCallBack()
    {
        // Each confirmed purchase subscribes this handler anew, so removing it here keeps one
        // handler per request.
        ServerBattle.Instance.serverBuyFlashyMatchOKCallBack -= new ServerBattle.ServerBuyFlashyMatchOKCallBack(HandleserverFlashyMatchBuyOKCallBack);

        GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_152));
        GameUI_Con_Other_Confirm.Ins.InstanceUIObj();

        matchCount = ServerBattle.Instance.matchCount;
        label_HitCount.text = matchCount.ToString() + "/3";
    }
    private int buyCountUseGems;

}
