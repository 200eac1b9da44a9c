/*
 * Lets the player pick or upgrade a stone from the bag. InitData records where the panel was
 * opened from, hides both action buttons and opens on the STRENGTH tab. Switching tabs filters
 * GameStone's list for that type, passes the list to the stone bag view, shows an empty marker
 * when nothing matches, and highlights one of six tab labels. SetStone stores the pick and shows
 * Confirm or Upgrade. Confirm asks GameTeam to equip or replace the stone; the success callback
 * reports the stone through GameUI_CallBack and closes. Upgrade hides this panel until an upgrade
 * or detail panel's close callback shows it again.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameUI_GameBagStone : GameUI
{
    /// <summary>
    /// Set in Awake; nothing in this class clears it.
    /// </summary>
    public static GameUI_GameBagStone Ins;

    public GameUI_Ctrl_BiaoQian strengthBq;
    public GameUI_Ctrl_BiaoQian intelliBq;
    public GameUI_Ctrl_BiaoQian artificeBq;
    public GameUI_Ctrl_BiaoQian ptBq;
    public GameUI_Ctrl_BiaoQian pdBq;
    public GameUI_Ctrl_BiaoQian mdBq;

    public GameObject tagObj;

    /// <summary>
    /// Null until SetStone runs. Confirm and Upgrade read it without checking, so they need a pick
    /// first.
    /// </summary>
    public GameStoneCtrl choosenStone;

    public GameObject confirmBtObj;

    public GameObject upgradeBtObj;

    /// <summary>
    /// Set only by InitData. Both the stone filter and which button SetStone shows depend on it, so
    /// InitData must run before tabs or stones are used.
    /// </summary>
    private StoneFromType fromType;

    /// <summary>
    /// The last tab shown. AppearUI reopens it when the panel comes back from another one.
    /// </summary>
    public GameProType gameProType;

    void Awake()
    {
        Ins = this;

    }

    void Start()
    {

    }

    /// <summary>
    /// Hides both buttons until a stone is picked, then opens the UI, which loads the STRENGTH tab
    /// using the new fromType.
    /// </summary>
    public void InitData(StoneFromType type)
    {
        confirmBtObj.SetActive(false);
        upgradeBtObj.SetActive(false);

        fromType = type;
        OpenUI(GameUIType.NONE);
    }

    /// <summary>
    /// Each subscription added here is removed in UnitCallBack, and both also run the base
    /// versions.
    /// </summary>
    public override void InitCallBack()
    {
        base.InitCallBack();
        GameTeam.Instance.gameTeamStoneOKCallBack += HandlegameTeamStoneOKCallBack;
        GameTeam.Instance.gameChangeStoneCallBack += HandlegameChangeStoneCallBack;
        GameUI_CallBack.Instance.upgradePanelCloseCallBack += HandleupgradePanelCloseCallBack;
        GameUI_CallBack.Instance.detailStonePanelCloseCallBack += HandledetailStonePanelCloseCallBack;
    }

    #region 回调事件
    private void HandledetailStonePanelCloseCallBack()
    {
        AppearUI();
    }

    /// <summary>
    /// The from-type passed with the close event is ignored; the panel just reappears on its last
    /// tab.
    /// </summary>
    private void HandleupgradePanelCloseCallBack(StoneFromType type)
    {
        AppearUI();
    }
    #endregion

    public override void UnitCallBack()
    {
        base.UnitCallBack();
        GameTeam.Instance.gameTeamStoneOKCallBack -= HandlegameTeamStoneOKCallBack;
        GameTeam.Instance.gameChangeStoneCallBack -= HandlegameChangeStoneCallBack;
        GameUI_CallBack.Instance.upgradePanelCloseCallBack -= HandleupgradePanelCloseCallBack;
        GameUI_CallBack.Instance.detailStonePanelCloseCallBack -= HandledetailStonePanelCloseCallBack;
    }

    /// <summary>
    /// Choosing from the bag and from a stone slot both show Confirm; upgrade mode shows Upgrade.
    /// Any other from-type leaves the buttons unchanged.
    /// </summary>
    public void SetStone(GameStoneCtrl stone)
    {
        choosenStone = stone;

        switch (fromType)
        {
            case StoneFromType.BagChooseStone:
                confirmBtObj.SetActive(true);
                upgradeBtObj.SetActive(false);
                break;
            case StoneFromType.BagUpgradeStone:
                confirmBtObj.SetActive(false);
                upgradeBtObj.SetActive(true);
                break;
            case StoneFromType.UIStone:
                confirmBtObj.SetActive(true);
                upgradeBtObj.SetActive(false);
                break;
            default:
                break;
        }
    }

    void Update()
    {

    }

    #region 父类方法
    /// <summary>
    /// The first open always starts on STRENGTH, whatever gameProType held.
    /// </summary>
    public override void OpenUI(GameUIType _type)
    {
        base.OpenUI(_type);
        TurnToStoneType(GameProType.STRENGTH);
    }

    public override void AppearUI()
    {
        base.AppearUI();
        // Reactivates the object that HideUI deactivated, then rebuilds the list for the
        // remembered tab.
        gameObject.SetActive(true);
        TurnToStoneType(gameProType);
    }

    public override void HideUI()
    {
        base.HideUI();
        gameObject.SetActive(false);
    }
    #endregion

    public void TurnToStone(GameObject obj)
    {
        // The type comes from two characters at position 2 of the tab's name. A name like "Bq03"
        // gives "03", which is 3, then cast to GameProType. The name must have digits there or
        // int.Parse throws.
        int index = int.Parse(obj.name.Substring(2, 2));
        GameProType type = (GameProType)index;

        TurnToStoneType(type);
    }

    private void TurnToStoneType(GameProType type)
    {
        gameProType = type;

        List<GameStoneCtrl> newList = new List<GameStoneCtrl>();

        foreach (GameStoneCtrl item in GameStone.Instance.stoneList[type])
        {
            // Upgrade mode lists every stone of the type, equipped ones included. The other modes
            // list only stones with teamIndex -1.
            if (fromType == StoneFromType.BagUpgradeStone)
            {
                newList.Add(item);
            }
            else
            {
                if (item.teamIndex == -1)
                {
                    newList.Add(item);
                }
            }
        }
        // The empty marker is shown only when the filtered list has no stones.
        if (newList.Count == 0)
        {
            tagObj.SetActive(true);
        }
        else
        {
            tagObj.SetActive(false);
        }

        GameUI_Ctrl_StoneBagManager.instance.InitStones(newList);

        // Exactly one of the six tab labels is highlighted. A type outside these six changes no
        // highlight.
        switch (type)
        {
            case GameProType.STRENGTH:
                strengthBq.Choose();
                intelliBq.UnChoose();
                artificeBq.UnChoose();
                ptBq.UnChoose();
                pdBq.UnChoose();
                mdBq.UnChoose();
                break;
            case GameProType.INTELLIGENCE:
                strengthBq.UnChoose();
                intelliBq.Choose();
                artificeBq.UnChoose();
                ptBq.UnChoose();
                pdBq.UnChoose();
                mdBq.UnChoose();
                break;
            case GameProType.ARTIFICE:
                strengthBq.UnChoose();
                intelliBq.UnChoose();
                artificeBq.Choose();
                ptBq.UnChoose();
                pdBq.UnChoose();
                mdBq.UnChoose();
                break;
            case GameProType.PSTRIKE:
                strengthBq.UnChoose();
                intelliBq.UnChoose();
                artificeBq.UnChoose();
                ptBq.Choose();
                pdBq.UnChoose();
                mdBq.UnChoose();
                break;
            case GameProType.PDEF:
                strengthBq.UnChoose();
                intelliBq.UnChoose();
                artificeBq.UnChoose();
                ptBq.UnChoose();
                pdBq.Choose();
                mdBq.UnChoose();
                break;
            case GameProType.MDEF:
                strengthBq.UnChoose();
                intelliBq.UnChoose();
                artificeBq.UnChoose();
                ptBq.UnChoose();
                pdBq.UnChoose();
                mdBq.Choose();
                break;
            default:
                break;
        }

    }

    /// <summary>
    /// Tells listeners the bag panel closed, then destroys it.
    /// </summary>
    public void ClickClose()
    {
        GameUI_CallBack.Instance.CloseGameBagStone();
        CloseUI(GameUIType.NONE);
    }

    /// <summary>
    /// Bag choose equips the stone into the team and slot held by GameUI_GameStone. UIStone swaps
    /// GameUI_GameStone's changeStoneCtrl for the picked stone. Upgrade mode does nothing here.
    /// </summary>
    public void Confirm()
    {
        switch (fromType)
        {
            case StoneFromType.BagChooseStone:
                GameTeam.Instance.TeamStone(GameUI_GameStone.instance.teamIndex, 
                    GameUI_GameStone.instance.stoneIndex, choosenStone.id);
                break;
            case StoneFromType.UIStone:
                GameTeam.Instance.ReplaceStone(GameUI_GameStone.instance.changeStoneCtrl.id, choosenStone.id);
                break;
            default:
                break;
        }
    }

    #region 回调事件
    /// <summary>
    /// Runs on a successful equip: the picked stone is reported before this panel closes.
    /// </summary>
    void HandlegameTeamStoneOKCallBack()
    {
        GameUI_CallBack.Instance.ChooseGameBagStone(choosenStone);
        CloseUI(GameUIType.NONE);
    }

    void HandlegameChangeStoneCallBack()
    {

    }
    #endregion

    /// <summary>
    /// Clears the picked stone's isChoose flag so it is not left marked after the panel is gone.
    /// </summary>
    public override void CloseUI(GameUIType type)
    {
        base.CloseUI(type);
        if (choosenStone != null)
        {
            choosenStone.isChoose = false;
        }
        Destroy(gameObject);
    }

    /// <summary>
    /// Needs a picked stone. Both buttons are hidden, and HideUI keeps the object alive so the
    /// detail panel's close callback can show it again.
    /// </summary>
    public void Upgrade()
    {
        choosenStone.isChoose = false;
        GameUI_Con_Detail.Ins.SetData(choosenStone, StoneFromType.BagUpgradeStone);
        GameUI_Con_Detail.Ins.InstanceUIObj();
        confirmBtObj.SetActive(false);
        upgradeBtObj.SetActive(false);
        HideUI();
    }
}
