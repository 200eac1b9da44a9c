/*
 * Runs the screen for captured creatures waiting to be tamed. Init makes one slot per server grid
 * entry, puts each creature from the server pet data into the next open, empty slot, and shows the
 * selected creature's model, hunger bar, star width and countdown. A capture request goes to
 * ServerPetCaptrue. Its callback updates the ball count and starts the throw tween. The throw-end
 * handler then either animates the bar toward the new tired value and shows a random line of
 * dialogue, or reports success and removes the creature. In auto mode, the end of the bar
 * animation starts the next throw. CurrentCtrl and currentPetKey hold which creature is selected.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GameUI_CaptruePetTame : GameUI
{
  /// <summary>
  /// Set in Awake. The slot controls and other screens reach this screen through it.
  /// </summary>
  public static GameUI_CaptruePetTame Ins;
  public GameObject Root;

  //设置到牧场节点
  public GameObject gotoFieldRoot;//到宠物牧场

  //隐藏界面
  public GameObject noPetHideRoot;

  //预设物体
  public GameObject prefab_PetGrid;//精灵格子
  //UI节点
  public UIGrid upGrid;//上方显示精灵格子
  public Transform petModRoot;//精灵模型根节点
  /// <summary>
  /// Shows the server tired value divided by 1000, so a tired value of 650 fills the bar to 0.65.
  /// </summary>
  public UISlider tiredSlider;//饥饿度滑动条
  public UILabel label_FeedTime;//饥饿度剩余时间
  public UISprite sprite_Star;//精灵星级
  /// <summary>
  /// Entry i holds the count for the ball type whose value is i + 1. Init writes NORMAL, SENIOR and
  /// MASTER into entries 0, 1 and 2.
  /// </summary>
  public UILabel[] label_BallCount;//捕捉球数量
  /// <summary>
  /// Indexed the same way as label_BallCount: ball type value minus one.
  /// </summary>
  public UICheckbox[] BallBox;//捕捉球复选框

  //对话框
  public TweenScale ts_Dialogue;
  public UILabel label_DialogueText;

  //碰撞容器
  public GameObject boxCollider;
  //自动捕捉按钮
  public GameObject bt_AutoTame;

  //开启的下标
  public int OpenGridIndex = 0;

  //成功容器引用
  public GameObject captrueSucceedRoot;

  //球扔出时
  public TweenPosition tp_Ball;
  /// <summary>
  /// Ball scale tween. PlayThrowBallEff resets its scale to the tween's from value before playing.
  /// </summary>
  public TweenScale ts_Ball;
  /// <summary>
  /// Light ring that fades in a little after the ball is thrown.
  /// </summary>
  public TweenAlpha ta_Guang;
  public GameObject go_BallRoot;

  //选中物体
  public GameObject chooseObj;

  //是否刷新剩余时间
  private bool isUpdateTime = false;
  //刷新时间的间隔
  private float refreshTimeDis = 1f;
  //刷新 剩余时间的 已经刷新时间
  private float currentTime = 0f;

  //剩余时间
  private TimeSpan tempTimeSpan;
  //结束时间
  private DateTime overTime;

  //是否是自动捕捉
  private bool isOpenAutoTame = false;

  //饥饿度插值
  private float fromValue;
  /// <summary>
  /// Target bar value for the post-throw animation, set from the server's new tired value.
  /// </summary>
  private float toValue;
  /// <summary>
  /// Progress from 0 to 1 of the bar animation, advanced in Update and reset to 0 when the
  /// animation ends.
  /// </summary>
  private float time = 0f;
  /// <summary>
  /// While true, Update moves the bar. When the move ends, input is unlocked and auto mode may
  /// throw again.
  /// </summary>
  private bool isMove = false;

  //文本框
  private string[] rangDialogueText = new string[] {
    ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_289),
    ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_290),
    ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_291)
  };

  //当前捕捉的精灵
  private string currentCaptruePet;
  //当前饥饿度
  private int currentCaptrueTired;

  //点击选择中的精灵
  private GameUI_Ctrl_CaptrueTameCtrl CurrentCtrl;

  //捕捉球类型
  private eCaptrueBallType CurrentBallType;

  //已经设置好的精灵格子
  List<GameUI_Ctrl_CaptrueTameCtrl> list_Ctrl;

  //已经加载好的物体
  Dictionary<string, GameObject> dic_ModPet;

  //当前使用的模型
  private string currentPetKey = string.Empty;

  #region OnDestroy
  /// <summary>
  /// Only drops inspector references. Server event handlers are removed in CloseUI through
  /// UnitCallBack, not here.
  /// </summary>
  void OnDestroy()
  {
    upGrid = null;
    tiredSlider = null;
    sprite_Star = null;
    for (int i = 0; i < BallBox.Length; i++)
    {
      BallBox[i] = null;
    }

    ts_Dialogue = null;

    //球扔出时
    tp_Ball = null;
    ts_Ball = null;
    ta_Guang = null;

    captrueSucceedRoot = null;
  }
  #endregion

  #region Awake
  void Awake()
  {
    // Ins is assigned before Init, so code reached during slot setup can already find this screen.
    Ins = this;
    uiCtrl.SetActive(true);
    Init();
    InitCallBack();
    PlayerUIAnimation();
  }
  #endregion

  #region AppearUI
  /// <summary>
  /// Also called when the charge panel closes, to bring back a screen hidden during the recharge
  /// flow.
  /// </summary>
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

  #region CloseUI
  /// <summary>
  /// Handlers are removed before the object is destroyed, so later server replies do not reach a
  /// destroyed screen. Unloading assets and forcing a collection then free the cached creature
  /// models.
  /// </summary>
  public override void CloseUI(GameUIType type)
  {
    base.CloseUI(type);
    UnitCallBack();
    Destroy(gameObject);
    Resources.UnloadUnusedAssets();

    GC.Collect();
  }

  void Close()
  {
    CloseUI(GameUIType.NONE);
  }
  #endregion

  #region InitCallBack
  /// <summary>
  /// Paired with UnitCallBack. getnewdatacb unsubscribes first, so calling this again does not add
  /// the handlers twice.
  /// </summary>
  public override void InitCallBack()
  {
    base.InitCallBack();
    ServerPetCaptrue.Instance.serverBuyPetCaptrueGridIndexCallBack += HandleserverBuyPetCaptrueGridIndexCallBack;
    ServerPetCaptrue.Instance.serverGiveupPetCallBack += HandleserverGiveupPetCallBack;
    ServerPetCaptrue.Instance.serverDoPetCaptrueCallBack += HandleserverDoPetCaptrueCallBack;
  }

  /// <summary>
  /// Server reply to a capture attempt. An empty petInsId means the attempt failed, and tired is
  /// the creature's new value. The enabled collider blocks clicks until the animation finishes.
  /// </summary>
  void HandleserverDoPetCaptrueCallBack(int tired, string petInsId)
  {
    //容器启用
    boxCollider.SetActive(true);

    //更新捕捉球数量
    label_BallCount[((int)CurrentBallType) - 1].text = ServerPetCaptrue.Instance.GetBallCount(CurrentBallType).ToString();

    currentCaptruePet = petInsId;
    currentCaptrueTired = tired;
    //球飞出效果
    PlayThrowBallEff();
  }

  //球扔出动画
  void PlayThrowBallEff()
  {
    go_BallRoot.SetActive(true);

    tp_Ball.Reset();
    // Starts the ball at the object two levels above the used ball's count label. It is then moved
    // 25 local units right with z zeroed, and that spot becomes the tween's start.
    tp_Ball.transform.position = label_BallCount[((int)CurrentBallType) - 1].transform.parent.parent.position;

    Vector3 temP = tp_Ball.transform.localPosition;
    temP.z = 0;
    temP.x += 25;
    tp_Ball.transform.localPosition = temP;

    tp_Ball.from = tp_Ball.transform.localPosition;

    ts_Ball.Reset();
    ts_Ball.transform.localScale = ts_Ball.from;

    tp_Ball.Play(true);
    ts_Ball.Play(true);

    //光圈变化
    Invoke("PlayBgGuang", 0.8f);
  }

  void PlayBgGuang()
  {
    ta_Guang.Reset();
    ta_Guang.Play(true);
  }

  //球愤出后动画
  void ThrowBallEffOver()
  {
    // Needs the model under currentPetKey to be in dic_ModPet, which InitPetData guarantees for
    // the selected creature. Hurt plays first, and Idle is queued to follow it.
    go_BallRoot.SetActive(false);

    Animation ani = dic_ModPet[currentPetKey].GetComponent<Animation>();
    ani.CrossFade("Hurt", 0.2f, PlayMode.StopAll);
    ani.CrossFadeQueued("Idle", 0.2f, QueueMode.CompleteOthers);

    if (currentCaptruePet.Equals(string.Empty))
    {
      // For example, with the bar at 0.8 and tired 650, the bar animates from 0.8 to 0.65.
      fromValue = tiredSlider.sliderValue;
      toValue = currentCaptrueTired / 1000f;

      isMove = true;

      //捕捉失败后   播放对话动画   播放完成后 解锁点击事件
      PlayDialgoue();
    }
    else
    {
      //捕捉成功
      boxCollider.SetActive(false);
      // On success the collider is released here, because no bar animation will follow to unlock
      // input.
      GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_229));//捕捉成功！
      GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
      // Clears the captured creature's slot and selects the next slot that still holds one.
      DeleteCurrentPet();

      captrueSucceedRoot.SetActive(true);
    }
  }

  //对话框动画
  void PlayDialgoue()
  {
    ts_Dialogue.gameObject.SetActive(true);
    ts_Dialogue.Reset();
    // Starts from almost zero scale so the dialogue pops open.
    ts_Dialogue.transform.localScale = new Vector3(0.01f, 0.01f, 1f);
    ts_Dialogue.Play(true);

    // The integer Range excludes its upper bound, so the index is 0, 1 or 2, one per entry of
    // rangDialogueText.
    int targetIndex = UnityEngine.Random.Range(0, 3);
    label_DialogueText.text = rangDialogueText[targetIndex];
  }

  /// <summary>
  /// Runs when the bar animation ends. In auto mode, each failed throw starts another until the
  /// mode is stopped, a capture succeeds, or BeginTamePet returns without sending a request.
  /// </summary>
  void PlayerDialogueOver()
  {
    boxCollider.SetActive(false);

    if (isOpenAutoTame)
    {
      BeginTamePet();
    }
  }

  void HandleserverGiveupPetCallBack()
  {
    // The released creature's slot is cleared first, then the result message is shown.
    DeleteCurrentPet();
    GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_230));
    GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
  }

  void HandleserverBuyPetCaptrueGridIndexCallBack(int openIndex)
  {
    // Refreshes only the slot the server reports as bought, using that slot's new grid data.
    list_Ctrl[openIndex].InitData(ServerPetCaptrue.Instance.data_Grid[openIndex], openIndex);
  }
  #endregion

  #region UnitCallBack
  public override void UnitCallBack()
  {
    base.UnitCallBack();
    ServerPetCaptrue.Instance.serverBuyPetCaptrueGridIndexCallBack -= HandleserverBuyPetCaptrueGridIndexCallBack;
    ServerPetCaptrue.Instance.serverGiveupPetCallBack -= HandleserverGiveupPetCallBack;
    ServerPetCaptrue.Instance.serverDoPetCaptrueCallBack -= HandleserverDoPetCaptrueCallBack;
  }
  #endregion

  #region requestnewdata
  void requestnewdata()
  {
    // getnewdatacb rebuilds the whole screen once the fresh data arrives.
    ServerPetCaptrue.Instance.requestdata(getnewdatacb);
  }

  void getnewdatacb(object ob)
  {
    // Handlers, slot objects and loaded models are cleared before Init and InitCallBack run again.
    UnitCallBack();
    if (list_Ctrl != null)
    {
      // chooseObj sits under the selected slot. It is moved back to this object first so it is not
      // destroyed along with the slots.
      chooseObj.transform.parent = transform;
      foreach (GameUI_Ctrl_CaptrueTameCtrl item in list_Ctrl)
      {
        Destroy(item.gameObject);
      }
    }
    if (dic_ModPet != null)
    {
      foreach (GameObject item in dic_ModPet.Values)
      {
        Destroy(item);
      }
    }
    // Cleared so InitPetData does not try to hide a model that has just been destroyed.
    currentPetKey = string.Empty;
    CurrentCtrl = null;
    Init();
    InitCallBack();
  }
  #endregion

  #region Init
  public override void Init()
  {
    base.Init();
    // Input is unlocked on every build, including a rebuild during a throw.
    boxCollider.SetActive(false);

    list_Ctrl = new List<GameUI_Ctrl_CaptrueTameCtrl>();
    dic_ModPet = new Dictionary<string, GameObject>();

    //实例化格子
    for (int i = 0; i < ServerPetCaptrue.Instance.data_Grid.Count; i++)
    {
      GameObject tempObj = Instantiate(prefab_PetGrid) as GameObject;
      // Setting parent keeps the world transform, so the local position, rotation and scale are
      // reset afterwards to place the slot in grid space.
      tempObj.transform.parent = upGrid.transform;
      tempObj.transform.localPosition = Vector3.zero;
      tempObj.transform.localRotation = Quaternion.identity;
      tempObj.transform.localScale = Vector3.one;
      tempObj.SetActive(true);

      tempObj.GetComponent<GameUI_Ctrl_CaptrueTameCtrl>().InitData(ServerPetCaptrue.Instance.data_Grid[i], i);
      list_Ctrl.Add(tempObj.GetComponent<GameUI_Ctrl_CaptrueTameCtrl>());
    }

    // Asks the UIGrid to lay out the new slots.
    upGrid.repositionNow = true;

    //设置精灵
    int currentIndex = 0;//当前索引

    // If the creature named by GameUI_Con_PetCapTure is not found, the first placed slot is
    // selected.
    OpenGridIndex = 0;

    ServerPetCaptrue.Instance.ClearFreePetData();

    foreach (ServerCaptruePetCtrl item in ServerPetCaptrue.Instance.data_Pet.Values)
    {
      // currentIndex is not advanced after a placement, so the next creature moves on only when
      // the current slot now reports isHavePet.
      if (currentIndex < list_Ctrl.Count)
      {
        // Slots that still cost gems, or that already hold a creature, are skipped. If every
        // remaining slot is locked or full, the remaining creatures are not placed.
        while (currentIndex < list_Ctrl.Count &&
               (list_Ctrl[currentIndex].openGems != 0 ||
               list_Ctrl[currentIndex].isHavePet == true))
        {
          currentIndex++;
        }
        if (currentIndex >= list_Ctrl.Count)
        {
          break;
        }

        //找到要选中的下标
        if (item.InsId.Equals(GameUI_Con_PetCapTure.Ins.petInsID) &&
          !string.IsNullOrEmpty(GameUI_Con_PetCapTure.Ins.petInsID))
          OpenGridIndex = currentIndex;

        // Slot order follows the enumeration order of data_Pet.
        list_Ctrl[currentIndex].InitPetData(item);
      }
    }
    //检测是否有精灵  无精灵禁用后续操作
    if (list_Ctrl.Count > 0 && list_Ctrl[0].isHavePet)
    {
      // Whether any creature exists is judged from slot 0 alone.
      gotoFieldRoot.SetActive(false);
      noPetHideRoot.SetActive(true);
      //精灵初始化
      InitPetData(OpenGridIndex);
    }
    else
    {
      //显示没有精灵的提示
      gotoFieldRoot.SetActive(true);
      //后续精灵操作隐藏
      noPetHideRoot.SetActive(false);
      //选中物体隐藏
      chooseObj.SetActive(false);
    }

    //设置捕捉球
    CurrentBallType = eCaptrueBallType.NORMAL;
    // The selected type goes back to NORMAL, while the three counts are read again from the server
    // data.
    label_BallCount[0].text = ServerPetCaptrue.Instance.GetBallCount(eCaptrueBallType.NORMAL).ToString();
    label_BallCount[1].text = ServerPetCaptrue.Instance.GetBallCount(eCaptrueBallType.SENIOR).ToString();
    label_BallCount[2].text = ServerPetCaptrue.Instance.GetBallCount(eCaptrueBallType.MASTER).ToString();
  }

  //精灵初始化
  void InitPetData(int index)
  {
    // Precondition: the slot at index must hold a creature, or the dictionary lookup throws.
    ServerCaptruePetCtrl serverData = ServerPetCaptrue.Instance.data_Pet[list_Ctrl[index].petInsId];

    //之前的物体隐藏
    if (!currentPetKey.Equals(string.Empty))
    {
      // Models are cached per cardId, so creatures of the same card share one model object that is
      // hidden and shown again.
      if (dic_ModPet.ContainsKey(currentPetKey))
        dic_ModPet[currentPetKey].SetActive(false);
    }

    if (!dic_ModPet.ContainsKey(serverData.cardId))
    {
      // The model's own scale is kept across reparenting. Every child is moved to this object's
      // layer, so the camera drawing this screen also draws the model.
      GameObject modPet = HxSingleton<HxIO>.Ins.LoadPet(ClientCardData.Instance.dic[serverData.cardId].model);
      Vector3 tempV3 = modPet.transform.localScale;
      modPet.transform.parent = petModRoot;
      modPet.transform.localPosition = Vector3.zero;
      modPet.transform.localRotation = Quaternion.identity;
      modPet.transform.localScale = tempV3;
      foreach (Transform item in modPet.GetComponentsInChildren<Transform>())
      {
        item.gameObject.layer = this.gameObject.layer;
      }

      dic_ModPet.Add(serverData.cardId, modPet);
    }
    else
    {
      dic_ModPet[serverData.cardId].SetActive(true);
    }

    // Keyed by cardId, not by instance id, to match the model cache.
    currentPetKey = serverData.cardId;

    CurrentCtrl = list_Ctrl[index];

    chooseObj.SetActive(true);
    // chooseObj is parented to the selected slot and acts as its highlight.
    chooseObj.transform.parent = CurrentCtrl.transform;
    chooseObj.transform.localPosition = Vector3.zero;

    //饥饿度
    tiredSlider.sliderValue = serverData.tired / 1000f;

    //设置星级
    sprite_Star.transform.localScale = new Vector3(ClientCardData.Instance.dic[serverData.cardId].tinySpot * 50, 50, 1);

    //设置捕捉球模式
    if (ClientCardData.Instance.dic[serverData.cardId].tinySpot >= 6)
    {
      // Star width is tinySpot × 50. For example, tinySpot 5 gives 250 and allows the normal ball,
      // while tinySpot 6 gives 300 and blocks it.
      canUseNorm = false;
    }
    else
    {
      canUseNorm = true;
    }

    //设置饥饿时间
    isUpdateTime = true;
    overTime = serverData.fleeTime;

    // The current time is shifted by eight hours before it is compared with fleeTime.
    DateTime nowTime = GameActivities.Instance.nowTime.AddHours(8);
    tempTimeSpan = GameTools.GetLeftTime(nowTime, overTime);

    // A negative span leaves the label unchanged. UpdateLeftTime handles the escape on its next
    // tick.
    if (tempTimeSpan.TotalSeconds >= 0)
    {
      // Days, then the language text, then hh:mm:ss. For example, 1 day 2 h 3 min 4 s shows
      // "1<text> 02:03:04".
      label_FeedTime.text = string.Format("{0}" + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_38) + " {1:00}:{2:00}:{3:00}", tempTimeSpan.Days, tempTimeSpan.Hours, tempTimeSpan.Minutes, tempTimeSpan.Seconds);
    }


    //隐藏对话框
    ts_Dialogue.gameObject.SetActive(false);
    
    // Runs after canUseNorm is set, so the ball label matches the new creature's limits.
    SetLabelUsedBall();
  }
  #endregion

  #region DeleteCurrentPet
  /// <summary>
  /// Needs a non-null CurrentCtrl. It stops the countdown, empties the slot, then selects the first
  /// slot still holding a creature, or shows the empty view if none is left.
  /// </summary>
  void DeleteCurrentPet()
  {
    isUpdateTime = false;

    CurrentCtrl.GiveUpPet();

    //查找存在的精灵
    int tempIndex = -1;
    for (int i = 0; i < list_Ctrl.Count; i++)
    {
      if (list_Ctrl[i].isHavePet)
      {
        tempIndex = i;
        break;
      }
    }

    if (tempIndex >= 0)
    {
      InitPetData(tempIndex);
    }
    else
    {
      gotoFieldRoot.SetActive(true);
      noPetHideRoot.SetActive(false);
      chooseObj.SetActive(false);
    }
  }
  #endregion

  #region Update
  void Update()
  {
    if (isUpdateTime)
    {
      UpdateLeftTime();
    }

    if (isMove)
    {
      // Progress grows by 0.6 per second, so a full bar move takes about 1.67 seconds.
      time += Time.deltaTime * 0.1f * 6;
      time = Mathf.Clamp01(time);

      // The curve t − sin(2πt)/(2π) starts and ends with zero slope. At t = 0.25 it gives about
      // 0.091, and at t = 0.5 it gives 0.5.
      float curved = time - Mathf.Sin(time * Mathf.PI * 2f) / (Mathf.PI * 2f);
      tiredSlider.sliderValue = Mathf.Lerp(fromValue, toValue, curved);
      if (time >= 1)
      {
        isMove = false;
        // Reset so the next failed throw animates from the start.
        time = 0f;

        //播放完成
        PlayerDialogueOver();
      }
    }
  }

  void UpdateLeftTime()
  {
    currentTime += Time.deltaTime;
    if (currentTime >= refreshTimeDis)
    {
      // Any time past the one-second step is dropped, so ticks can drift slightly later.
      currentTime = 0;
      //刷新剩余时间
      DateTime nowTime = GameActivities.Instance.nowTime.AddHours(8);
      tempTimeSpan = GameTools.GetLeftTime(nowTime, overTime);

      if (tempTimeSpan.TotalSeconds >= 0)
      {
        label_FeedTime.text = string.Format("{0}" + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_38) + " {1:00}:{2:00}:{3:00}", tempTimeSpan.Days, tempTimeSpan.Hours, tempTimeSpan.Minutes, tempTimeSpan.Seconds);
      }
      else
      {
        // The countdown stops before the creature is removed, so the escape is handled once.
        isUpdateTime = false;
        ServerPetCaptrue.Instance.ClearFreePetData();
        //精灵因为饥饿逃跑了~~
        GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_231));
        GameUI_Con_Other_Confirm.Ins.InstanceUIObj();

        //删除当前精灵
        DeleteCurrentPet();
      }
    }
  }
  #endregion

  #region ChoosePet
  //选择背包中的精灵
  public void ChoosePet(string InsId, int index)
  {
    // Needs CurrentCtrl, which is set only after a creature has been selected. InsId is used only
    // for the same-creature check, and index picks the slot.
    if (CurrentCtrl.petInsId.Equals(InsId))
    {
      return;
    }
    InitPetData(index);
    return;
  }
  #endregion

  #region BuyGridIndex
  //开启精灵捕捉格子
  public void BuyGridIndex(eCaptrueGridType type, int openGems)
  {
    // With too few gems, the recharge dialog opens. Both of its handlers remove both
    // subscriptions, so only the first to fire acts.
    if (GamePlayer.Instance.data.gem < openGems)
    {
      Game_Con_ChargeDialog.Ins.InstanceUIObj();

      GameUI_CallBack.Instance.gameChargeDialogOkCallBack += HandlegameChargeDialogOkCallBack;
      GameUI_CallBack.Instance.gameChargeDialogCloseCallBack += HandlegameChargeDialogCloseCallBack;
    }
    else
    {
      // The server reply arrives in HandleserverBuyPetCaptrueGridIndexCallBack.
      ServerPetCaptrue.Instance.BuyPetCaptrueGridIndex(type);
    }
  }


  void HandlegameChargeDialogCloseCallBack()
  {
    GameUI_CallBack.Instance.gameChargeDialogOkCallBack -= HandlegameChargeDialogOkCallBack;
    GameUI_CallBack.Instance.gameChargeDialogCloseCallBack -= HandlegameChargeDialogCloseCallBack;
  }

  void HandlegameChargeDialogOkCallBack()
  {
    GameUI_CallBack.Instance.gameChargeDialogOkCallBack -= HandlegameChargeDialogOkCallBack;
    GameUI_CallBack.Instance.gameChargeDialogCloseCallBack -= HandlegameChargeDialogCloseCallBack;

    // The screen stays hidden until the charge panel reports it has closed.
    HideUI();
    GameUI_CallBack.Instance.gameChargePanelCloseCallback += HandlegameChargePanelCloseCallback;

  }

  void HandlegameChargePanelCloseCallback()
  {
    GameUI_CallBack.Instance.gameChargePanelCloseCallback -= HandlegameChargePanelCloseCallback;
    AppearUI();
  }


  #endregion

  #region ClickGoToFieldUI
  void ClickGoToFieldUI()
  {
    // This screen is destroyed before the field screen is created.
    CloseUI(GameUIType.NONE);
    GameUI_Con_PetCapTure.Ins.InstanceUIObj();
  }
  #endregion

  #region 切换捕捉精灵类型
  void SetBallBox(eCaptrueBallType type)
  {
    // Same indexing as BallBox: type value minus one.
    int targetIndex = (int)type - 1;
    BallBox[targetIndex].isChecked = true;
    CurrentBallType = type;
  }

  void ClickCheckBoxNormal(bool isCheck)
  {
    // Unchecking the previous box passes false and is ignored, so only the newly checked box
    // changes the type.
    if (isCheck)
    {
      CurrentBallType = eCaptrueBallType.NORMAL;
      SetLabelUsedBall();
    }
  }

  void ClickCheckBoxSenior(bool isCheck)
  {
    if (isCheck)
    {
      CurrentBallType = eCaptrueBallType.SENIOR;
      SetLabelUsedBall();
    }
  }

  void ClickCheckBoxMaster(bool isCheck)
  {
    if (isCheck)
    {
      CurrentBallType = eCaptrueBallType.MASTER;
      SetLabelUsedBall();
    }
  }
  #endregion

  #region 主界面按钮操作
  //放生精灵
  void ClickGiveupPet()
  {
    // The reply is handled in HandleserverGiveupPetCallBack.
    ServerPetCaptrue.Instance.DoGiveupPet(CurrentCtrl.petInsId);
  }

  //捕捉一次
  void ClickCaptruePet()
  {
    // A single capture turns off auto mode, so no further throws follow.
    isOpenAutoTame = false;
    bt_AutoTame.SetActive(false);
    BeginTamePet();
  }

  /// <summary>
  /// Set for each selected creature in InitPetData.
  /// </summary>
  bool canUseNorm = true;

  /// <summary>
  /// Each early exit sends no request, so no reply comes and an auto loop ends here too.
  /// </summary>
  void BeginTamePet()
  {
    //判断下限制


    if (CurrentBallType == eCaptrueBallType.NORMAL && !canUseNorm)
    {
      GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_232));
      GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
      return;
    }

    if (ServerPetCaptrue.Instance.GetBallCount(CurrentBallType) > 0)
    {
      // Sends the ball type's value as the request code. The reply arrives in
      // HandleserverDoPetCaptrueCallBack.
      ServerPetCaptrue.Instance.DoPetCaptrue(CurrentCtrl.petInsId, (int)CurrentBallType);
    }
    else
    {
      string ballName = string.Empty;
      if (CurrentBallType == eCaptrueBallType.NORMAL)
      {
        ballName = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10061);
      }
      else if (CurrentBallType == eCaptrueBallType.SENIOR)
      {
        ballName = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10062);
      }
      else
      {
        ballName = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10063);
      }

      // The message is the ball's name followed by the out-of-balls text.
      GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ballName + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_233));
      GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
    }
  }

  //自动捕捉
  void ClickAutoCaptruePet()
  {
    isOpenAutoTame = true;
    bt_AutoTame.SetActive(true);
    BeginTamePet();
  }

  //停止
  void ClickStopAutoTame()
  {
    // A throw already in flight finishes. PlayerDialogueOver then sees auto mode off and does not
    // throw again.
    isOpenAutoTame = false;
    bt_AutoTame.SetActive(false);
  }

  //查看精灵属性
  void ClickShowPetDetail()
  {
    // Looks up the card id from the selected creature's server data before opening the detail
    // screen.
    string cardId = ServerPetCaptrue.Instance.data_Pet[CurrentCtrl.petInsId].cardId;

    GameUI_Con_HandbookCardDetail.Ins.InstanceUIObj();
    GameUI_HandbookCardDetail.Ins.InitData(cardId);
  }
  #endregion

  #region 成功UI
  void ClickCloseSucceedUI()
  {
    captrueSucceedRoot.SetActive(false);
  }

  //前往宠物背包
  void ClickGotoPetBag()
  {
    // Closes this screen before opening the pet bag.
    CloseUI(GameUIType.NONE);

    GameUI_Con_Bag_Pet.Ins.InstanceUIObj();

  }
  #endregion

  #region 捕捉球数量更新
  /// <summary>
  /// The label is hidden while the normal ball is blocked for this creature. Otherwise it shows
  /// that ball's per-monster limit from ClientPetCaptrue.
  /// </summary>
  void SetLabelUsedBall()
  {
    //锁定普通球的使用
    if (CurrentBallType == eCaptrueBallType.NORMAL
      && !canUseNorm)
    {
      label_UseBall.gameObject.SetActive(false);
      return;
    }

    label_UseBall.gameObject.SetActive(true);
    // NGUI colour tags make the number red. For example, NORMAL with geniusBall 3 gives
    // "(Full-fatigue maximum [ff0000]3[-] <ball name>)".
    string desStr = "(Full-fatigue maximum [ff0000]{0}[-] {1})";

    // With no creature selected, the label is shown but its earlier text is left as it was.
    if (CurrentCtrl == null)
    {
      return;
    }

    switch (CurrentBallType)
    {
      case eCaptrueBallType.NORMAL:
        label_UseBall.text = string.Format(desStr, ClientPetCaptrue.Instance.data_Monster[CurrentCtrl.clientId].geniusBall, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10061));
        break;
      case eCaptrueBallType.SENIOR:

        label_UseBall.text = string.Format(desStr, ClientPetCaptrue.Instance.data_Monster[CurrentCtrl.clientId].superBall, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10062));
        break;
      case eCaptrueBallType.MASTER:

        label_UseBall.text = string.Format(desStr, ClientPetCaptrue.Instance.data_Monster[CurrentCtrl.clientId].grandBall, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10063));
        break;
    }
  }
  public UILabel label_UseBall;
  #endregion
}
