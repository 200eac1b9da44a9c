/*
 * Runs the field-selection screen. Init binds each fieldCtrl entry to a server field record, and
 * EnterField checks the level gate, the creature cap and the remaining entries before asking the
 * server to enter. When no entries remain, it offers a gem-priced extra entry through a confirm
 * dialog. A confirmed purchase goes to the server, and its callback at once enters the stored
 * buyFieldId. If gems run short, a recharge dialog hides this screen until the charge panel
 * closes. A successful entry closes this screen and loads the capture scene.
 */
using UnityEngine;
using System;

public class GameUI_PetCaptrue : GameUI
{
  public static GameUI_PetCaptrue Ins;
  public GameObject Root;

  //栏位格子
  public GameUI_Ctrl_CaptrueFieldCtrl[] fieldCtrl;



  #region Awake
  /// <summary>
  /// Ins is assigned first, then the fields are bound, then the handlers are subscribed.
  /// </summary>
  void Awake()
  {
    Ins = this;
    Init();
    InitCallBack();
    PlayerUIAnimation();
  }
  #endregion

  #region AppearUI
  public override void AppearUI()
  {
    base.AppearUI();
    if (!Root.activeSelf)
    {
      Root.SetActive(true);
    }
  }
  #endregion
  #region HideUI
  public override void HideUI()
  {
    base.HideUI();
    if (Root.activeSelf)
    {
      Root.SetActive(false);
    }
  }
  #endregion

  #region Close
  void Close()
  {
    CloseUI(GameUIType.NONE);
  }
  #endregion

  #region CloseUI
  /// <summary>
  /// Handlers are removed before the object is destroyed, so server replies do not reach a
  /// destroyed screen.
  /// </summary>
  public override void CloseUI(GameUIType type)
  {
    base.CloseUI(type);
    UnitCallBack();
    Destroy(gameObject);
    Resources.UnloadUnusedAssets();
    GC.Collect();
  }
  #endregion

  #region Init
  public override void Init()
  {
    base.Init();

    for (int i = 0; i < ServerPetCaptrue.Instance.data_Field.Count; i++)
    {
      // fieldCtrl needs at least as many entries as data_Field, or this index throws.
      fieldCtrl[i].Init(ServerPetCaptrue.Instance.data_Field[i], i);
    }
  }
  #endregion

  #region InitCallBack
  public override void InitCallBack()
  {
    base.InitCallBack();
    ServerPetCaptrue.Instance.serverCaptrueEnterFieldCallBack += HandleserverCaptrueEnterFieldCallBack;
    ServerPetCaptrue.Instance.serverBuyEnterFieldCountCallBack += HandleserverBuyEnterFieldCountCallBack;
  }

  /// <summary>
  /// Uses the field stored by EnterField, so a purchase leads straight into that field.
  /// </summary>
  void HandleserverBuyEnterFieldCountCallBack()
  {
    ServerPetCaptrue.Instance.CaptrueEnterField(buyFieldId);
  }

  #endregion

  #region UnitCallBack
  public override void UnitCallBack()
  {
    base.InitCallBack();
    ServerPetCaptrue.Instance.serverCaptrueEnterFieldCallBack -= HandleserverCaptrueEnterFieldCallBack;
    ServerPetCaptrue.Instance.serverBuyEnterFieldCountCallBack -= HandleserverBuyEnterFieldCountCallBack;
  }
  #endregion

  #region CheckFieldPet
  //查看牧场中已有精灵
  public void CheckFieldPet(int index)
  {
    //隐藏自己
    HideUI();
    // This screen is hidden rather than closed, so it can be shown again later.
    GameUI_Con_CaptrueCheckPet.Ins.InstanceUIObj();
    //传入要读取的牧场
    GameUI_CaptrueCheckPet.Ins.InitData(index);
  }
  #endregion

  #region 前往捕捉
  void ClickGotoPetTame()
  {
    CloseUI(GameUIType.NONE);
    GameUI_Con_PetTame.Ins.InstanceUIObj();
  }
  #endregion

  #region 进入栏位
  /// <summary>
  /// The last field passed to EnterField. Both the confirm step and the purchase callback read it.
  /// </summary>
  string buyFieldId = string.Empty;

  //当前购买时消耗宝石
  int enterGem;
  /// <summary>
  /// Base price per field index. The index passed to EnterField must be 0, 1 or 2 when buying.
  /// </summary>
  int[] useGems = new int[] { 20, 50, 100 };//格子钻石数量

  //进入栏位
  public void EnterField(string fieldId, int index)
  {
    buyFieldId = fieldId;
    ServerCaptrueFieldCtrl ctrl = ServerPetCaptrue.Instance.data_Field[index];

    //判断对应栏位是否开启
    if (ctrl.openLevel > GamePlayer.Instance.data.playerLevel)
    {
      GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ctrl.openLevel.ToString() + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_234));//级开启
      GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
      return;
    }

    // Entry is refused once the creature count reaches the current grid maximum.
    if (ServerPetCaptrue.Instance.CurrentMaxGrid <= ServerPetCaptrue.Instance.data_Pet.Count)
    {
      GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_235));//精灵数量已达上限
      GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
      return;
    }

    //有剩余捕捉次数
    if (ctrl.residueCount > 0)
    {
      ServerPetCaptrue.Instance.CaptrueEnterField(fieldId);
    }
    else//没有剩余次数
    {
      //先判断该栏位可购买次数
      if (ctrl.buyCount >= ClientVipData.Instance.GetCaptrueFieldCount(GamePlayer.Instance.data.vipLevel))
      {
        GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_236));//牧场开启数量不足
        GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
      }
      else
      {
        //可购买  钻石判定
        enterGem = useGems[index] * (ctrl.buyCount + 1);
        // Price grows with each purchase: useGems[index] × (buyCount + 1). For example, field 1
        // bought twice costs 50 × 3 = 150.
        GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.ALL, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_237) + enterGem.ToString() + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_238));//是否消耗钻石 开启行动次数？ 
        GameUI_Con_Other_Confirm.Ins.InstanceUIObj();

        // Both handlers remove both subscriptions, so a confirm or a cancel ends this offer.
        GameUI_Confirm.Ins.clickConfirmCallBack += BuyFieldIndexConfirmCallBack;
        GameUI_Confirm.Ins.clickCancelCallBack += BuyFieldIndexCancelCallBack;
      }
    }
  }

  void BuyFieldIndexConfirmCallBack()
  {
    GameUI_Confirm.Ins.clickConfirmCallBack -= BuyFieldIndexConfirmCallBack;
    GameUI_Confirm.Ins.clickCancelCallBack -= BuyFieldIndexCancelCallBack;
    // Gems are checked again at confirm time against the price shown in the dialog.
    if (GamePlayer.Instance.data.gem >= enterGem)
    {
      ServerPetCaptrue.Instance.BuyEnterFieldCount(buyFieldId);
    }
    else
    {

      Game_Con_ChargeDialog.Ins.InstanceUIObj();
      GameUI_CallBack.Instance.gameChargeDialogOkCallBack += HandlegameChargeDialogOkCallBack;
      GameUI_CallBack.Instance.gameChargeDialogCloseCallBack += HandlegameChargeDialogCloseCallBack;
    }
  }

  void BuyFieldIndexCancelCallBack()
  {
    GameUI_Confirm.Ins.clickConfirmCallBack -= BuyFieldIndexConfirmCallBack;
    GameUI_Confirm.Ins.clickCancelCallBack -= BuyFieldIndexCancelCallBack;
  }

  void HandleserverCaptrueEnterFieldCallBack()
  {
    CloseUI(GameUIType.NONE);
    // The screen closes before the scene load starts.
    PELTERIA_SceneManager.Ins.BeginLoadFightScene(SceneManager.SCENE.Catch, FightType.None);
  }
  #endregion

  #region 充值
  void HandlegameChargeDialogCloseCallBack()
  {
    GameUI_CallBack.Instance.gameChargeDialogOkCallBack -= HandlegameChargeDialogOkCallBack;
    GameUI_CallBack.Instance.gameChargeDialogCloseCallBack -= HandlegameChargeDialogCloseCallBack;
  }

  void HandlegameChargeDialogOkCallBack()
  {
    GameUI_CallBack.Instance.gameChargeDialogOkCallBack -= HandlegameChargeDialogOkCallBack;
    GameUI_CallBack.Instance.gameChargeDialogCloseCallBack -= HandlegameChargeDialogCloseCallBack;

    // The screen stays hidden until the charge panel reports it has closed, and then AppearUI
    // shows it again.
    HideUI();
    GameUI_CallBack.Instance.gameChargePanelCloseCallback += HandlegameChargePanelCloseCallback;

  }

  void HandlegameChargePanelCloseCallback()
  {
    GameUI_CallBack.Instance.gameChargePanelCloseCallback -= HandlegameChargePanelCloseCallback;
    AppearUI();
  }
  #endregion
}
