/*
 * Shortcut panel shown when a resource runs short or a bag is full. The static type chooses a
 * headline and up to four icon-and-label slots. Each slot offers a route such as extending a bag,
 * resolving equipment, or jumping to the mall, team, ranking, battle or elite battle. Init fills
 * slots from 0 upward, and ClickTurn reads the clicked object's name as that slot number and
 * switches on the same type, so both switches must keep one slot layout. Bag extension and resolve
 * requests report back through three subscribed events that show a confirmation, while most
 * navigation routes close this panel and hide the main game UI.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUI_FastTurn : GameUI {
    /// <summary>
    /// Static and read by Init during Awake, so the opener must set it before instantiating the
    /// panel; it persists for later panels.
    /// </summary>
    public static FastTurnType type;
    /// <summary>
    /// Parallel slot arrays indexed by slot number. PetNotEnough writes slots 0 to 3, so both
    /// arrays need at least four entries. Slots Init does not touch keep the enabled state the
    /// prefab gives them.
    /// </summary>
    public UISprite[] icons;
    public UILabel[] labels;
    public UILabel mainLabel;

    /// <summary>
    /// Sprite names assigned to slot icons so that each slot shows the picture of its route.
    /// </summary>
    string extendBag = "ExtendBag";
    string team = "Team";
    string autoResolveSkill = "ResolveCardAndSkill";
    string autoResolveCard = "ResolveCardAndSkill";
    string autoSellEquipment = "SellEquipment";
    string battle = "Battle";
    string specBattle = "SpecBattle";
    string luckyCat = "Cat";
    string gacha = "Gacha";
    string rank = "Rank";



    /// <summary>
    /// Drops the slot and headline references and empties the ICON list owned by the HxIO
    /// singleton; any other user of that shared list loses its entries too.
    /// </summary>
    void Clear()
    {
        for(int i=0;i<icons.Length;i++)
        {
            icons[i] = null;
        }

        for(int i=0;i<labels.Length;i++)
        {
            labels[i] = null;
        }

        mainLabel = null;

        for (int i = 0; i < HxSingleton<HxIO>.Ins.ICON.Count; i++)
        {
            HxSingleton<HxIO>.Ins.ICON[i] = null;
        }
        HxSingleton<HxIO>.Ins.ICON.Clear();
    
    }

    void Awake()
    {
        // Slots are laid out before the event handlers are attached, so the static type must be
        // valid at wake time.
        Init();
        InitCallBack();
    }

    public override void InitCallBack()
    {
        GamePlayer.Instance.gameExtendBagCallBack += ExtendBagCallBack;
        GameCards.Instance.gameResolveCardOKCallBack += ResolveCardCallBack;
        GameEquipment.Instance.gameResolveEquipmentOKCallBack += ResolveEquipmentCallBack;
    }

    public override void UnitCallBack()
    {
        GamePlayer.Instance.gameExtendBagCallBack -= ExtendBagCallBack;
        GameCards.Instance.gameResolveCardOKCallBack -= ResolveCardCallBack;
        GameEquipment.Instance.gameResolveEquipmentOKCallBack -= ResolveEquipmentCallBack;
    }

    public void Init()
    {

        switch (type)
        {
            case FastTurnType.EquipmentNotEnough:
                // Each case sets the headline and then enables and fills slots from 0 upward; that
                // order is the slot number ClickTurn expects for the same type.
                mainLabel.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10040);
                icons[0].enabled = true;
                labels[0].enabled = true;
                labels[0].text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10041);
                icons[0].spriteName = battle;
                icons[1].enabled = true;
                labels[1].enabled = true;
                labels[1].text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10042);
                icons[1].spriteName = specBattle;
                break;
            case FastTurnType.CardFull:
                mainLabel.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10043);
                icons[0].enabled = true;
                labels[0].enabled = true;
                labels[0].text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10044);
                // CardFull layout: slot 0 extends the bag and slot 1 opens the team screen,
                // matching ClickTurn's cases 0 and 1.
                icons[0].spriteName = extendBag;
                icons[1].enabled = true;
                labels[1].enabled = true;

                labels[1].text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10045);


                icons[1].spriteName = team;
                break;
            case FastTurnType.EquipmentFull:
                mainLabel.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10046);
                icons[0].enabled = true;
                labels[0].enabled = true;
                labels[0].text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10044);
                icons[0].spriteName = extendBag;
                icons[1].enabled = true;
                labels[1].enabled = true;
                labels[1].text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10048);
                icons[1].spriteName = autoSellEquipment;
                break;
            // ItemFull uses only slot 0, the bag extension.
            case FastTurnType.ItemFull:

                mainLabel.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10049);
                icons[0].enabled = true;
                labels[0].enabled = true;
                icons[0].spriteName = extendBag;
                labels[0].text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10044);
                break;
            case FastTurnType.MoneyNotEnough:
                mainLabel.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10051);
                icons[0].enabled = true;
                labels[0].enabled = true;
                icons[0].spriteName = luckyCat;
                labels[0].text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10052);

                icons[1].enabled = true;
                labels[1].enabled = true;
                icons[1].spriteName = autoSellEquipment;
                labels[1].text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10048);
                break;
            case FastTurnType.PetNotEnough:
                // PetNotEnough layout: 0 gacha, 1 ranking, 2 battle, 3 elite battle, matching
                // ClickTurn's cases 0 to 3 (mall, rank, battle, elite battle).
                mainLabel.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10054);
                icons[0].enabled = true;
                labels[0].enabled = true;
                icons[0].spriteName = gacha;
                labels[0].text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10055);

                icons[1].enabled = true;
                labels[1].enabled = true;
                icons[1].spriteName = rank;

                labels[1].text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10056);

                icons[2].enabled = true;
                labels[2].enabled = true;
                icons[2].spriteName = battle;

                labels[2].text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10041);

                icons[3].enabled = true;
                labels[3].enabled = true;
                icons[3].spriteName = specBattle;

                labels[3].text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10042);

           

                break;
            case FastTurnType.TrpNotEnough:
                // TrpNotEnough shows a single ranking slot; ClickTurn has no branch for this type,
                // so a click only runs its shared first step.
                mainLabel.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10057);
                icons[0].enabled = true;
                labels[0].enabled = true;
                icons[0].spriteName =rank;

                labels[0].text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10056);

             
                break;
        }

    }

    /// <summary>
    /// The clicked button's GameObject name must be its slot digit, for example "2"; int.Parse
    /// throws on any other name.
    /// </summary>
    public void ClickTurn(GameObject obj)
    {
        // Runs on every click before any branch, including types or slots that have no action.
        GameUI_Ctrl_PlayerInfo.Ins.gameObject.SetActive(true);
        int t = int.Parse(obj.name);
        switch (type)
        {
            case FastTurnType.CardFull:
                switch (t)
                {
                    case 0:
                        // Keeps the panel open; the outcome comes back through ExtendBagCallBack.
                        GamePlayer.Instance.ExtendBag(BagType.card);
                        break;
                    case 1:
                        GameUI_Con_Team.Ins.InstanceUIObj();
                        GameUI_CallBack.Instance.GameUIHide();
                        Close();
                        break;
                }
                break;
            case FastTurnType.EquipmentFull:
                switch (t)
                {
                    case 0:
                        GamePlayer.Instance.ExtendBag(BagType.equip);
                        break;
                    case 1:
                        // A false result from the resolve call shows the LANG_95 message here; on
                        // success, ResolveEquipmentCallBack reports the gold gained.
                        if (!this.AutoSellEquipment()) {
                            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW,ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_95));
                            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
                        }
                        break;
                }
                break;
            case FastTurnType.ItemFull:
                int c = t;
                switch (c)
                {
                    case 0:
                        GamePlayer.Instance.ExtendBag(BagType.item);
                        break;
                }
                break;
            case FastTurnType.MoneyNotEnough:
                switch (t)
                {
                    case 0:
                        GameUI_Con_MiaoMiao.Ins.InstanceUIObj();
                        GameUI_CallBack.Instance.GameUIHide();
                        Close();

                        break;
                    case 1:
                        if (!this.AutoSellEquipment())
                        {
                            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW,ClientLanguageData.Instance.GetLanguage( GameLanguage.LANG_95));
                            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
                        }
                        break;
                }
                break;
            case FastTurnType.PetNotEnough:
                switch (t)
                {
                    case 0:
                        Close();
                        GameUI_MainManager.CloseAllUI();
                        GameUI_Con_Mall.Ins.InstanceUIObj();
                        GameUI_CallBack.Instance.GameUIHide();
                        Close();
                        break;
                    case 1:
                        // The rank route opens only when the player's level reaches the level
                        // configured for the ranking menu; otherwise a fixed English message shows
                        // and the panel stays open.
                        if (GamePlayer.Instance.data.playerLevel >= ClientLevelUpData.Instance.GetOpenLevel(GameUIType.MainMenu_Rank))
                        {
                            Close();
                            GameUI_MainManager.CloseAllUI();
                            GameUI_Con_Rank.Ins.InstanceUIObj();
                            GameUI_CallBack.Instance.GameUIHide();
                        }
                        else
                        {
                            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, "Rankings does not meet");
                            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
                        }
                        
                        break;
                    case 2:
                        Close();
                        GameUI_MainManager.CloseAllUI();
                        GameUI_MainManager.uiManager.GoToBattle();
                        GameUI_CallBack.Instance.GameUIHide();
                        break;
                    case 3:
                        if (GamePlayer.Instance.data.playerLevel >= ClientLevelUpData.Instance.GetOpenLevel(GameUIType.Game_EliteBattle))
                        {
                            Close();
                            GameUI_MainManager.CloseAllUI();
                            GameUI_MainManager.uiManager.GoToEliteBattle();
                            GameUI_CallBack.Instance.GameUIHide();
                        }
                        else
                        {
                            // The message is the LANG_96 text followed by the required level; for
                            // example, a required level of 15 appends "15".
                            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_96) + ClientLevelUpData.Instance.GetOpenLevel(GameUIType.Game_EliteBattle));
                            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
                        }
                        break;
                }

                break;
            case FastTurnType.SkillNotEnough:
                // Slots for this type: 0 mall, 1 battle, 2 elite battle, with the same level gate
                // on elite battle as the other types.
                switch (t)
                {
                    case 0:
                        Close();
                        GameUI_MainManager.CloseAllUI();
                        GameUI_Con_Mall.Ins.InstanceUIObj();
                        GameUI_CallBack.Instance.GameUIHide();
                        break;
                    case 1:
                        Close();
                        GameUI_MainManager.CloseAllUI();
                        GameUI_MainManager.uiManager.GoToBattle();
                        GameUI_CallBack.Instance.GameUIHide();
                        break;
                    case 2:
                        if (GamePlayer.Instance.data.playerLevel >= ClientLevelUpData.Instance.GetOpenLevel(GameUIType.Game_EliteBattle))
                        {
                            Close();
                            GameUI_MainManager.CloseAllUI();
                            GameUI_MainManager.uiManager.GoToEliteBattle();
                            GameUI_CallBack.Instance.GameUIHide();
                        }
                        else
                        {
                            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_96) + ClientLevelUpData.Instance.GetOpenLevel(GameUIType.Game_EliteBattle));
                            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
                        }
                        break;
                }

                break;
            case FastTurnType.EquipmentNotEnough:
                // Matches Init's layout for this type: slot 0 battle, slot 1 elite battle behind
                // the same level gate.
                switch (t)
                {
                    case 0:
                        GameUI_MainManager.CloseAllUI();
                        GameUI_MainManager.uiManager.GoToBattle();
                        GameUI_CallBack.Instance.GameUIHide();
                        break;
                    case 1:
                        if (GamePlayer.Instance.data.playerLevel >= ClientLevelUpData.Instance.GetOpenLevel(GameUIType.Game_EliteBattle))
                        {
                            GameUI_MainManager.CloseAllUI();
                            GameUI_MainManager.uiManager.GoToEliteBattle();
                            GameUI_CallBack.Instance.GameUIHide();
                        }
                        else
                        {
                            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_96) + ClientLevelUpData.Instance.GetOpenLevel(GameUIType.Game_EliteBattle));
                            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
                        }

                        break;
                }

                break;
        }

    }

    /// <summary>
    /// Every CloseUI request, whatever type it carries, ends in Close.
    /// </summary>
    public override void CloseUI(GameUIType type)
    {
        Close();
    }

    void Close()
    {
        // Destroy is deferred by Unity to the end of the frame, so Clear, the asset unload and the
        // forced collection still run on this live component.
        Destroy(this.gameObject);
        this.Clear();
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    public void ClickClose()
    {
        this.Close();
        // Restores the game UI that the navigation routes hide with GameUIHide.
        GameUI_CallBack.Instance.GameUIAppear();
    }

    /// <summary>
    /// The parameter hides the static type. Each bag kind gets its own message, and skill gets
    /// none.
    /// </summary>
    void ExtendBagCallBack(BagType type)
    {
        switch (type)
        {
            case BagType.card:
                GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_97));
                GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
                break;
            case BagType.equip:
                GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_98));
                GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
                break;
            case BagType.item:
                GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_99));
                GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
                break;
                case BagType.skill:
                break;
        }
    }

    /// <summary>
    /// Builds the quality list BAI and LV and returns the flag from
    /// GameCards.GameResolveQualityCards.
    /// </summary>
    bool AutoResolveCard()
    {
        List<QuType> qus = new List<QuType>();
        qus.Add(QuType.BAI);
        qus.Add(QuType.LV);
        return GameCards.Instance.GameResolveQualityCards(qus);
    }

    /// <summary>
    /// Passes qualities BAI and LV to GameEquipment.GameResolveQualityEquipments and returns its
    /// flag; ClickTurn shows LANG_95 when it is false.
    /// </summary>
    bool AutoSellEquipment()
    {
        List<QuType> qus = new List<QuType>();
        qus.Add(QuType.BAI);
        qus.Add(QuType.LV);
        return GameEquipment.Instance.GameResolveQualityEquipments(qus);
    }

    void ResolveCardCallBack(int trp, string[] args)
    {
        // Joins LANG_100, the trp amount and LANG_101; with trp 120 the middle of the message
        // reads "120".
        GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_100) + trp.ToString() + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_101));
        GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
    }

    void ResolveEquipmentCallBack(string[] args, int gold)
    {
        // Same pattern with the gold amount and LANG_102; gold 300 puts "300" between the two
        // texts.
        GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_100) + gold.ToString() + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_102));
        GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
    }
}
