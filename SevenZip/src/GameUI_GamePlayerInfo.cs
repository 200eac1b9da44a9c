/*
 * Shows the player's profile screen: identity and stats, signature editing, audio toggles, and a
 * skin tab that previews and switches the role model. Awake sets Ins, fills every label through
 * Init and InitData, and subscribes to signature and role-change replies. CloseUI removes those
 * subscriptions before destroying the object. The skin tab is built on first open and records the
 * role type to switch to in saveChangeId; ChooseRoleType sends it, checking gems only for ids of 5
 * or more. Charge dialog and charge panel handlers form one-shot chains that unsubscribe before
 * hiding or showing the screen again.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUI_GamePlayerInfo : GameUI
{
    public static GameUI_GamePlayerInfo Ins;

    /// <summary>
    /// 显示信息面板
    /// </summary>
    public GameObject Info_Root;

    /// <summary>
    /// 头像
    /// </summary>
    public UITexture myIcon;

    /// <summary>
    /// 名字
    /// </summary>
    public UILabel myName;

    /// <summary>
    /// 等级
    /// </summary>
    public UILabel myLevel;

    /// <summary>
    /// VIP
    /// </summary>
    public UILabel myVIP;

    /// <summary>
    /// 性别
    /// </summary>
    public UISprite mySex;

    /// <summary>
    /// 战斗力
    /// </summary>
    public UILabel label_FightCount;

    /// <summary>
    /// 战斗力排行
    /// </summary>
    public UILabel label_FightRank;

    /// <summary>
    /// 挑战塔层数
    /// </summary>
    public UILabel label_Tower;

    /// <summary>
    /// 当前战斗关卡
    /// </summary>
    public UILabel label_BastBattle;

    /// <summary>
    /// 宠物数量
    /// </summary>
    public UILabel label_PetCount;

    /// <summary>
    /// 图鉴解锁数量
    /// </summary>
    public UILabel label_BookCount;

    /// <summary>
    /// 好友数量
    /// </summary>
    public UILabel label_Friend;

    /// <summary>
    /// 个性签名
    /// </summary>
    public UILabel label_PlayerSignature;

    /// <summary>
    /// 签名输入框
    /// </summary>
    public GameObject signatureRoot;
    /// <summary>
    /// Its text is read by ClickSignaturelabel and compared against the current signature label.
    /// </summary>
    public UIInput input_Signature;

    /// <summary>
    /// 信息面板按钮
    /// </summary>
    public LabelDisplayCtrl labelPeople;

    /// <summary>
    /// 皮肤面板按钮
    /// </summary>
    public LabelDisplayCtrl labelSkin;

    /// <summary>
    /// 角色面板
    /// </summary>
    public GameObject root_People;
    /// <summary>
    /// 装饰面板
    /// </summary>
    public GameObject root_Skin;

    /// <summary>
    /// 提示面板
    /// </summary>
    public GameObject root_Hint;

    /// <summary>
    /// 装饰玩家
    /// </summary>
    public GameObject root_Change;

    /// <summary>
    /// Vip文本
    /// </summary>
    public UILabel label_Before;
    /// <summary>
    /// label_Before is shown when the current avatar id is 5 or more, label_Change otherwise.
    /// ClickDisplaySkinPanel formats the gem price into both.
    /// </summary>
    public UILabel label_Change;

    /// <summary>
    /// 当前Vip等级
    /// </summary>
    public UILabel label_CurrentVipCount;

    /// <summary>
    /// 玩家
    /// </summary>
    public Transform root_Mod;

    /// <summary>
    /// 背景音乐按钮
    /// </summary>
    public UISprite sprite_BgAudio;

    /// <summary>
    /// 战斗音乐按钮
    /// </summary>
    public UISprite sprite_FightAudio;

    /// <summary>
    /// Holds the role type ChooseRoleType will send. It stays 0 until the skin tab or a role-change
    /// reply sets it.
    /// </summary>
    private int saveChangeId = 0;

    /// <summary>
    /// The preview model parented under root_Mod. A role-change reply destroys and replaces it.
    /// </summary>
    private GameObject mod_Player;

    /// <summary>
    /// Set on first skin-tab open, so the preview model is loaded only once. Later rebuilds come
    /// from HandlegameChangePlayerRoleTypeOKCallBack.
    /// </summary>
    private bool isOpenSkin;

    private int myID;
    /// <summary>
    /// Parsed from playerId in InitData.
    /// </summary>
    public int MyId
    {
        get { return myID; }
    }
    private System.Collections.Generic.Dictionary<string, RequestInfo_ChildUI> dic_Request;

    void OnDestroy()
    {
        // Drops the widget references when the object is destroyed.
        myIcon = null;
        mySex = null;
        sprite_BgAudio = null;
        sprite_FightAudio = null;
    }

    #region OVERRIDE

    public override void Init()
    {
        base.Init();
        InitData();

        // GetVipLock decides whether VIP widgets show at all. When false they are hidden and
        // ClickDisplaySkinPanel returns early, so the skin tab only works when it is true.
        if (PELTERIA_Helper.GetVipLock())
        {
            root_Hint.transform.FindChild("vipFontRoot").gameObject.SetActive(true);
            myVIP.transform.parent.gameObject.SetActive(true);
            label_CurrentVipCount.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            root_Hint.transform.FindChild("vipFontRoot").gameObject.SetActive(false);
            myVIP.transform.parent.gameObject.SetActive(false);
            label_CurrentVipCount.transform.parent.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Does nothing, not even the base call; the screen is prepared in Awake instead.
    /// </summary>
    public override void OpenUI(GameUIType _type)
    {

    }

    public override void CloseUI(GameUIType type)
    {
        base.CloseUI(type);
        // Detaches both reply handlers explicitly before Destroy, then unloads unused assets and
        // forces a garbage collection.
        UnitCallBack();
        Destroy(this.gameObject);
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    public override void AppearUI()
    {
        base.AppearUI();
        Info_Root.SetActive(true);
    }

    public override void HideUI()
    {
        base.HideUI();
        Info_Root.SetActive(false);
    }

    public override void InitCallBack()
    {
        base.InitCallBack();
        ServerPlayer.Instance.serverSetPlayerSignatureOKCallBack += HandleserverSetPlayerSignatureOKCallBack;
        GamePlayer.Instance.gameChangePlayerRoleTypeOKCallBack += HandlegameChangePlayerRoleTypeOKCallBack;
    }

    private void HandlegameChangePlayerRoleTypeOKCallBack()
    {
        // The icon is loaded as "<avatar>_Icon", e.g. avatar 7 loads "7_Icon". The old preview
        // model is destroyed before a new one is chosen.
        int i = GamePlayer.Instance.data.avatar;
        myIcon.mainTexture = HxSingleton<HxIO>.Ins.LoadPhoto(i + "_Icon");
        Destroy(mod_Player);
        mod_Player = null;
        // An avatar of 5 or more previews prevRoleType. A lower avatar previews role 5 for female
        // players and 6 otherwise, e.g. a female player with avatar 2 previews 5 and saveChangeId
        // becomes 5.
        if (i >= 5)
        {
            mod_Player = LoadPlayerModeCtrl.Instance.GetPlayer(GamePlayer.Instance.data.prevRoleType);
            mod_Player.transform.parent = root_Mod;
            mod_Player.transform.localPosition = Vector3.zero;
            mod_Player.transform.localRotation = Quaternion.identity;
            mod_Player.transform.localScale = Vector3.one;
            mod_Player.SetActive(true);
            label_Before.gameObject.SetActive(true);
            label_Change.gameObject.SetActive(false);
            saveChangeId = GamePlayer.Instance.data.prevRoleType;
        }
        else
        {
            int id = -1;
            if (GamePlayer.Instance.data.sex == SexType.F)
            {
                id = 5;
            }
            else
            {
                id = 6;
            }
            mod_Player = LoadPlayerModeCtrl.Instance.GetPlayer(id);
            mod_Player.transform.parent = root_Mod;
            mod_Player.transform.localPosition = Vector3.zero;
            mod_Player.transform.localRotation = Quaternion.identity;
            mod_Player.transform.localScale = Vector3.one;
            mod_Player.SetActive(true);
            label_Before.gameObject.SetActive(false);
            label_Change.gameObject.SetActive(true);
            saveChangeId = id;
        }
        // GetComponentsInChildren includes the root itself, so every part of the model is moved to
        // this screen's layer and renders with it.
        foreach (Transform t in mod_Player.transform.GetComponentsInChildren<Transform>())
        {
            t.gameObject.layer = this.gameObject.layer;
        }
    }

    public override void UnitCallBack()
    {
        base.UnitCallBack();
        ServerPlayer.Instance.serverSetPlayerSignatureOKCallBack -= HandleserverSetPlayerSignatureOKCallBack;
        GamePlayer.Instance.gameChangePlayerRoleTypeOKCallBack -= HandlegameChangePlayerRoleTypeOKCallBack;
    }

    #endregion

    void Awake()
    {
        // Order matters: Ins is set first, Init then fills all labels, and the reply handlers are
        // attached last.
        Ins = this;

        this.Init();
        PlayerUIAnimation();
        InitCallBack();
    }

    /// <summary>
    /// 修改个性签名
    /// </summary>
    private void ClickSignaturelabel()
    {
        string signatureStr = this.input_Signature.text;
        // Empty input or an unchanged signature shows LANG_193 and sends nothing to the server.
        if (signatureStr.Equals(string.Empty) || signatureStr.Equals(this.label_PlayerSignature.text))
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW,ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_193));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            return;
        }
        // The input panel closes and the label updates only when the server reply reaches
        // HandleserverSetPlayerSignatureOKCallBack.
        ServerPlayer.Instance.SetPlayerSignature(signatureStr);

    }

    private void HandleserverSetPlayerSignatureOKCallBack(string signature)
    {
        this.signatureRoot.SetActive(false);
        this.label_PlayerSignature.text = signature;
    }

    private void ClickOpenSetSignatureUI()
    {
        this.signatureRoot.SetActive(true);
    }

    private void ClickCloseSetSignatureUI()
    {
        this.signatureRoot.SetActive(false);
    }

    public void HideInfoPanel()
    {
        this.CloseUI(this.type);
    }

    public void InitData()
    {
        GamePlayerCtrl player = GamePlayer.Instance.data;
        // int.Parse throws FormatException if playerId is not numeric.
        this.myID = int.Parse(player.playerId);
        this.myIcon.mainTexture = HxSingleton<HxIO>.Ins.LoadPhoto(player.avatar.ToString() + "_Icon");
        this.myName.text = player.playerName;
        this.myLevel.text = player.playerLevel.ToString();
        this.mySex.spriteName = (player.sex == SexType.F ? "nv" : "nan");
        this.mySex.MakePixelPerfect();
        this.myVIP.text = player.vipLevel.ToString();
        this.label_PlayerSignature.text = GamePlayer.Instance.playerSignature;
        // Shows "friends/cap", with the cap taken from the level table for the player's level,
        // e.g. 12 friends at a cap of 30 gives "12/30".
        this.label_Friend.text = ServerFriend.Instance.dic_Friends.Count.ToString() + "/" + ClientLevelData.Instance.GetLevelCtrl(player.playerLevel).friend.ToString();

        // Collected entries over all card plus equipment entries, e.g. 40 collected with 100 cards
        // and 50 equipment gives "40/150".
        this.label_BookCount.text = GameAlmanac.Instance.dic_GainTotal.Count.ToString() + "/" + (ClientCardData.Instance.dic.Count + ClientEquipment.Instance.dic.Count).ToString();
        this.label_PetCount.text = GameCards.Instance.dic.Count.ToString();

        // Copies the text of another screen's fight label, so GameUI_Ctrl_PlayerInfo.Ins must
        // exist when this runs.
        this.label_FightCount.text = GameUI_Ctrl_PlayerInfo.Ins.fight.text;

        this.label_Tower.text = GameCopter.Instance.tower.lastMaxFloor.ToString() + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_131);
        this.label_BastBattle.text = ClientBattleData.Instance.GetClientFieldCtrl(GameBattles.Instance.nowLastBattleId, GameBattles.Instance.nowLastFieldId).fieldName;
        // Both sprites mirror the current mute state; the click handlers below flip that state and
        // the sprite together.
        if (GameMusicManager.ins.BGIsMute)
        {
            this.sprite_BgAudio.spriteName = "Audio_Close";
        }
        else
        {
            this.sprite_BgAudio.spriteName = "Audio_Open";
        }


        if (GameMusicManager.ins.FightAudioIsMute)
        {
            this.sprite_FightAudio.spriteName = "Audio_Close";
        }
        else
        {
            this.sprite_FightAudio.spriteName = "Audio_Open";
        }

        // Every fresh open starts on the people tab.
        this.ClickDisplayPeoplePanel();
    }

    private void ClickDisplayPeoplePanel()
    {
        labelPeople.SetisChecked(true);
        labelSkin.SetisChecked(false);

        root_People.SetActive(true);
        root_Skin.SetActive(false);
    }
    private void ClickDisplaySkinPanel()
    {
        if (!PELTERIA_Helper.GetVipLock())
        {
            return;
        }
        labelPeople.SetisChecked(false);
        labelSkin.SetisChecked(true);
        
        root_People.SetActive(false);
        root_Skin.SetActive(true);

        // The same gem price is formatted into both the change and before labels each time the tab
        // is shown.
        int needCount = ClientBaseConfig.Instance.data.change_role_type_gems;
        label_Change.text = string.Format(ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_301), needCount.ToString());
        label_Before.text = string.Format(ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_300), needCount.ToString());
        // Runs only on the first open, so later tab switches keep the existing model and
        // saveChangeId.
        if (!isOpenSkin)
        {
            isOpenSkin = true;
            int vipCount = GamePlayer.Instance.data.vipLevel;

            label_CurrentVipCount.text = vipCount.ToString();

            int avatorId = GamePlayer.Instance.data.avatar;
            // VIP 5 or higher shows the change controls; below that, the hint shows instead, e.g.
            // vipLevel 4 gives the hint.
            if (vipCount >= 5)
            {
                root_Hint.SetActive(false);
                root_Change.SetActive(true);
            }
            else
            {
                root_Hint.SetActive(true);
                root_Change.SetActive(false);
            }

            // Uses the same model choice as the role-change reply handler, so both paths set
            // saveChangeId identically.
            if (avatorId >= 5)
            {
                mod_Player = LoadPlayerModeCtrl.Instance.GetPlayer(GamePlayer.Instance.data.prevRoleType);
                mod_Player.transform.parent = root_Mod;
                mod_Player.transform.localPosition = Vector3.zero;
                mod_Player.transform.localRotation = Quaternion.identity;
                mod_Player.transform.localScale = Vector3.one;
                mod_Player.SetActive(true);
                label_Before.gameObject.SetActive(true);
                label_Change.gameObject.SetActive(false);
                saveChangeId = GamePlayer.Instance.data.prevRoleType;
            }
            else
            {
                int id = -1;
                if (GamePlayer.Instance.data.sex == SexType.F)
                {
                    id = 5;
                }
                else
                {
                    id = 6;
                }
                mod_Player = LoadPlayerModeCtrl.Instance.GetPlayer(id);
                mod_Player.transform.parent = root_Mod;
                mod_Player.transform.localPosition = Vector3.zero;
                mod_Player.transform.localRotation = Quaternion.identity;
                mod_Player.transform.localScale = Vector3.one;
                mod_Player.SetActive(true);
                label_Before.gameObject.SetActive(false);
                label_Change.gameObject.SetActive(true);
                saveChangeId = id;
            }
            foreach (Transform t in mod_Player.transform.GetComponentsInChildren<Transform>())
            {
                t.gameObject.layer = this.gameObject.layer;
            }
        }
    }

    /// <summary>
    /// 充值
    /// </summary>
    private void ClickRecharge()
    {
        Game_Con_ChargeDialog.Ins.InstanceUIObj();
        // Opens the charge dialog. Whichever of its OK or close handlers runs removes both.
        GameUI_CallBack.Instance.gameChargeDialogOkCallBack += HandlegameChargeDialogOkCallBack;
        GameUI_CallBack.Instance.gameChargeDialogCloseCallBack += HandlegameChargeDialogCloseCallBack;
    }

    /// <summary>
    /// 装扮
    /// </summary>
    private void ChooseRoleType()
    {
        // Ids of 5 or more require gem >= change_role_type_gems, e.g. a price of 100 with 80 gems
        // opens the charge dialog instead. Lower ids are sent without a gem check.
        if (saveChangeId >= 5)
        {
            if (GamePlayer.Instance.data.gem >= ClientBaseConfig.Instance.data.change_role_type_gems)
            {
                ServerPlayer.Instance.ChangePlayerRoleType(saveChangeId);
            }
            else
            {
                Game_Con_ChargeDialog.Ins.InstanceUIObj();
                GameUI_CallBack.Instance.gameChargeDialogOkCallBack += HandlegameChargeDialogOkCallBack;
                GameUI_CallBack.Instance.gameChargeDialogCloseCallBack += HandlegameChargeDialogCloseCallBack;
            }
        }
        else
        {
            ServerPlayer.Instance.ChangePlayerRoleType(saveChangeId);
        }
    }

    private void HandlegameChargeDialogCloseCallBack()
    {
        GameUI_CallBack.Instance.gameChargeDialogOkCallBack -= HandlegameChargeDialogOkCallBack;
        GameUI_CallBack.Instance.gameChargeDialogCloseCallBack -= HandlegameChargeDialogCloseCallBack;
    }

    private void HandlegameChargeDialogOkCallBack()
    {
        GameUI_CallBack.Instance.gameChargeDialogOkCallBack -= HandlegameChargeDialogOkCallBack;
        GameUI_CallBack.Instance.gameChargeDialogCloseCallBack -= HandlegameChargeDialogCloseCallBack;
        // After OK, this screen hides and waits for the charge panel to close before reappearing.
        HideUI();
        GameUI_CallBack.Instance.gameChargePanelCloseCallback += HandlegameChargePanelCloseCallback;
    }

    private void HandlegameChargePanelCloseCallback()
    {
        GameUI_CallBack.Instance.gameChargePanelCloseCallback -= HandlegameChargePanelCloseCallback;
        AppearUI();
    }
    #region Audio
    /// <summary>
    /// 背景音乐
    /// </summary>
    private void ClickSetBgAudio()
    {
        // If background music is muted, it is unmuted and the open sprite is shown; otherwise it
        // is muted and the closed sprite is shown.
        if (GameMusicManager.ins.BGIsMute)
        {
            this.sprite_BgAudio.spriteName = "Audio_Open";
            GameMusicManager.ins.SetBGAudioState(false);
        }
        else
        {
            this.sprite_BgAudio.spriteName = "Audio_Close";
            GameMusicManager.ins.SetBGAudioState(true);
        }
    }

    /// <summary>
    /// 战斗音乐
    /// </summary>
    private void ClickSetFightAudio()
    {

        // Follows the same toggle as background music, applied to fight audio.
        if (GameMusicManager.ins.FightAudioIsMute)
        {
            this.sprite_FightAudio.spriteName = "Audio_Open";
            GameMusicManager.ins.SetFightAudioState(false);
        }
        else
        {
            this.sprite_FightAudio.spriteName = "Audio_Close";
            GameMusicManager.ins.SetFightAudioState(true);
        }
    }
    #endregion
}
