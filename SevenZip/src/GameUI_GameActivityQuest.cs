/*
 * Serves as the hub of activity entries. Each Click handler looks up the open level for its target
 * UI type. If the player is below it, the handler shows a confirm dialog with the LANG_96 text
 * followed by that level. Otherwise it closes this panel and instantiates the target UI. The
 * static isOpenNoob flag, when set before Start, moves the grid to a fixed spot once. Closing
 * always destroys the object, unloads unused assets and forces a GC.
 */
using System;
using UnityEngine;

public class GameUI_GameActivityQuest : GameUI
{
    /// <summary>
    /// Set in Awake; nothing in this class clears it.
    /// </summary>
    public static GameUI_GameActivityQuest Ins = null;
    /// <summary>
    /// One-shot flag: Start reads it, applies the grid position and clears it.
    /// </summary>
    public static bool isOpenNoob;
    public GameObject root;
    public Transform grid;

    /// <summary>
    /// Scratch value shared by all click handlers; each one overwrites it before reading.
    /// </summary>
    private int triggerLevel;

    /// <summary>
    /// Appear and Hide toggle only the root child, so the component itself stays active.
    /// </summary>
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
    /// Tears down without calling the base close.
    /// </summary>
    public override void CloseUI(GameUIType type)
    {
        Destroy(gameObject);

        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    void Awake()
    {
        Ins = this;

        Init();
        PlayerUIAnimation();
    }

    void Start()
    {
        if (isOpenNoob)
        {
            // A fixed grid offset applied only on this opening.
            grid.localPosition = new Vector3(-255f, 780f, -2);
            isOpenNoob = false;
        }
    }

    void ClickOpenEliteBattleUI()
    {
        // The check is strict: with an open level of 20, a player at level 15 gets a dialog ending
        // in "20" and the panel stays open, while a player at level 20 passes.
        triggerLevel = ClientLevelUpData.Instance.GetOpenLevel(GameUIType.Game_EliteBattle);
        if (GamePlayer.Instance.data.playerLevel < triggerLevel)
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW,
                ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_96) + triggerLevel.ToString());
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            return;
        }
        // Closes before instancing the target, so this panel is destroyed at the end of the frame
        // while the new UI opens.
        CloseUI(GameUIType.NONE);
        GameUI_Con_EliteBattle.Ins.InstanceUIObj();
    }
    void ClickOpenFlashyMatchUI()
    {
        triggerLevel = ClientLevelUpData.Instance.GetOpenLevel(GameUIType.Game_FuBen_HuaLi);
        if (GamePlayer.Instance.data.playerLevel < triggerLevel)
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW,
                ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_96) + triggerLevel.ToString());
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            return;
        }
        CloseUI(GameUIType.NONE);
        GameUI_Con_FlashyMatch.Ins.InstanceUIObj();
    }
    /// <summary>
    /// Same teardown as CloseUI, reached directly from the close button.
    /// </summary>
    void ClickClose()
    {
        Destroy(gameObject);
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    void ClickOpenTowerUI()
    {
        triggerLevel = ClientLevelUpData.Instance.GetOpenLevel(GameUIType.Game_FuBen_Tower);
        if (GamePlayer.Instance.data.playerLevel < triggerLevel)
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW,
                ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_96) + triggerLevel.ToString());
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            return;
        }
        CloseUI(GameUIType.NONE);
        GameUI_Con_Tower.Ins.InstanceUIObj();
    }

    void ClickOpenGoldBattleUI()
    {
        triggerLevel = ClientLevelUpData.Instance.GetOpenLevel(GameUIType.Game_GoldBattle);
        if (GamePlayer.Instance.data.playerLevel < triggerLevel)
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW,
                ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_96) + triggerLevel.ToString());
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            return;
        }
        CloseUI(GameUIType.NONE);
        GameUI_Con_GoldBattle.Ins.InstanceUIObj();
    }

    void ClickOpenInfectUI()
    {
        triggerLevel = ClientLevelUpData.Instance.GetOpenLevel(GameUIType.Game_FuBen_God);
        if (GamePlayer.Instance.data.playerLevel < triggerLevel)
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW,
                ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_96) + triggerLevel.ToString());
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            return;
        }
        CloseUI(GameUIType.NONE);
        GameUI_Con_GodMain.Ins.InstanceUIObj();
    }

    void ClickOpenPvpUI()
    {
        // PvP uses the open level of MainMenu_Rank and opens the rank UI.
        triggerLevel = ClientLevelUpData.Instance.GetOpenLevel(GameUIType.MainMenu_Rank);
        if (GamePlayer.Instance.data.playerLevel < triggerLevel)
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW,
                ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_96) + triggerLevel.ToString());
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            return;
        }
        CloseUI(GameUIType.NONE);
        GameUI_Con_Rank.Ins.InstanceUIObj();
    }

    void ClickOpenMedalUI() 
    {
        triggerLevel = ClientLevelUpData.Instance.GetOpenLevel(GameUIType.Game_Cultivate_Medal);
        if (GamePlayer.Instance.data.playerLevel < triggerLevel)
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW,
                ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_96) + triggerLevel.ToString());
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            return;
        }
        CloseUI(GameUIType.NONE);
        GameUI_Con_Medal.Ins.InstanceUIObj();
    }
}
