/*
 * Runs the screen for attacking one shared monster. On Awake the screen loads the monster chosen
 * by the static MessageId from GameInfect, spawns its model, and shows HP, the time before it
 * leaves and the player's energy out of 12. Update counts both timers down once a second. A
 * repeating check refills energy at 20:30:00. Attack and buy-energy buttons send requests to
 * ServerInfect. The results come back through GameInfect events that InitCallBack subscribes to
 * and UnitCallBack removes on destroy. Confirm and charge dialogs are handled by handlers that
 * unsubscribe themselves.
 */
#define P31_IOS
#define SDK_PP
using System;
using UnityEngine;

public class GameUI_GameGodAttack : GameUI
{
    /// <summary>
    /// Must be set before this object is instantiated, because Awake calls InitData, which looks
    /// the monster up by this id.
    /// </summary>
    public static new string MessageId = string.Empty;
    public static GameUI_GameGodAttack Ins;

    public UILabel label_MonsterLevel;
    public UILabel label_MonsterName;
    public UILabel label_MonsterHP;
    public UILabel label_MonsterLeftTime;

    public UILabel label_PlayerEnergy;
    public UILabel label_EnergyLeftTime;

    public UISlider hp_Slider;
    public UISlider energy_Slider;
    public Transform monsterRoot;

    public GameObject bt_Buy;
    public GameObject bt_noBuy;
    public Transform Up_Obj;

    //UI刷新时间
    private bool isUpdateTime = false;
    /// <summary>
    /// Seconds gathered since the last redraw of the monster countdown, reset each time it reaches
    /// refreshTimeDis.
    /// </summary>
    private float currentTime = 0.0f;
    /// <summary>
    /// Time at which the monster leaves; the countdown is this time minus GameActivities.nowTime.
    /// </summary>
    private DateTime overTime;
    private TimeSpan tempTimeSpan;

    //体力刷新时间
    private int energyCount = 0;
    /// <summary>
    /// True while energy is below the maximum and the time to the next energy gain is being counted
    /// down.
    /// </summary>
    private bool regainEnergy = false;
    private float energyTime = 0.0f;
    private TimeSpan energyTimeSpan;

    private DateTime nowTime;

    /// <summary>
    /// Both countdown labels redraw at most once per this many seconds.
    /// </summary>
    private float refreshTimeDis = 1.0f;

    /// <summary>
    /// Removes the GameInfect event handlers so the singleton no longer calls into a destroyed
    /// screen.
    /// </summary>
    void OnDestroy()
    {
        UnitCallBack();
        hp_Slider = null;
        energy_Slider = null;
    }

    public override void OpenUI(GameUIType _type)
    {
    }

    /// <summary>
    /// 回调，销毁界面对象
    /// </summary>
    public override void CloseUI(GameUIType type)
    {
        GameObject.Destroy(gameObject);
    }

    public override void HideUI()
    {
        base.HideUI();
        gameObject.SetActive(false);
    }

    public override void AppearUI()
    {
        base.AppearUI();
        gameObject.SetActive(true);
    }
    public override void InitCallBack()
    {
        GameInfect.Instance.gameInfectRefreshMonsterCallBack += RefreshMonsterCallBack;
        GameInfect.Instance.gameInfectBuyEnergyCallBack += BuyEnergyCallBack;
        GameInfect.Instance.gameInfectPreHitCallBack += PreHitCallBack;
    }
    public override void UnitCallBack()
    {
        GameInfect.Instance.gameInfectRefreshMonsterCallBack -= RefreshMonsterCallBack;
        GameInfect.Instance.gameInfectBuyEnergyCallBack -= BuyEnergyCallBack;
        GameInfect.Instance.gameInfectPreHitCallBack -= PreHitCallBack;
    }
    /// <summary>
    /// Handlers are attached before InitData so that later server replies reach this screen.
    /// </summary>
    public override void Init()
    {
        base.Init();
        InitCallBack();
        InitData();
    }

    void Awake()
    {
        Ins = this;
        Init();
    }

    /// <summary>
    /// Asks the server for fresh monster data, then starts a once-per-second check for the daily
    /// energy refill.
    /// </summary>
    void Start()
    {
        ServerInfect.Instance.RefreshMonster(MessageId);
        InvokeRepeating("JudgeRecoverFullEnergy", 0.1f, 1.0f);
    }

    /// <summary>
    /// Refills energy only when the shared game clock reads exactly 20:30:00. After the refill it
    /// shows 12/12 and stops the energy countdown.
    /// </summary>
    void JudgeRecoverFullEnergy()
    {
        nowTime = GameActivities.Instance.nowTime;
        if (nowTime.Hour == 20 && nowTime.Minute == 30 && nowTime.Second == 0)
        {
            GameInfect.Instance.infect_Data.SetFullEnergy();
            GameInfect.Instance.infect_Data.RefreshEnergyTime();
            energy_Slider.sliderValue = 1;
            regainEnergy = false;
            label_EnergyLeftTime.gameObject.SetActive(false);
            energyCount = GameInfect.Instance.infect_Data.energy;
            label_PlayerEnergy.text = energyCount + "/" + 12;
        }
    }

    /// <summary>
    /// Each timer runs only while its flag is set; CloseReciprocal and a full energy bar clear
    /// those flags.
    /// </summary>
    void Update()
    {
        if (isUpdateTime)
        {
            UpdateLeftTime();
        }
        if (regainEnergy)
        {
            UpdateEnergyLeftTime();
        }
    }

    /// <summary>
    /// Builds the whole screen from cached GameInfect data, which must already hold an entry for
    /// MessageId.
    /// </summary>
    public void InitData()
    {
        // Sets Up_Obj's local y to the orthographic size of the camera that draws this layer,
        // which is half of that camera's view height.
        Vector3 temp = Up_Obj.localPosition;
        temp.y = NGUITools.FindCameraForLayer(gameObject.layer).orthographicSize;
        Up_Obj.localPosition = temp;

        GameInfectMonsterCtrl clientInfect = GameInfect.Instance.GetGameInfectMonsterData(MessageId);
        int monsterMaxHp = clientInfect.monsterMaxHp;
        int monsterLeftHp = clientInfect.monsterLeftHp;

        label_MonsterLevel.text = "Lv." + clientInfect.monsterLevel;
        label_MonsterName.text = clientInfect.monsterName;
        label_MonsterHP.text = monsterLeftHp+ "/" + monsterMaxHp;
        overTime = clientInfect.fleeTime;

        // The ints are cast to float so the division is not done in integers; 300 of 1200 HP gives
        // 0.25.
        hp_Slider.sliderValue = (float)monsterLeftHp / (float)monsterMaxHp;
        
        string spriteId = ClientMonsterData.Instance.GetClientMonsterCtrl(clientInfect.monsterId).imageId;

        GameObject model = HxSingleton<HxIO>.Ins.LoadPet(spriteId);        
        // Setting transform.parent keeps the world scale, so the model's local scale is saved
        // first and restored afterwards.
        Vector3 modelScale = model.transform.localScale;
        model.transform.parent = monsterRoot;
        model.transform.localPosition = Vector3.zero;
        model.transform.localScale = modelScale;
        model.transform.localRotation = Quaternion.identity;

        // Every child of the model is moved to this UI's layer so the same camera renders the
        // whole model.
        Transform[] childTransform = model.GetComponentsInChildren<Transform>();
        foreach (Transform child in childTransform)
        {
            child.gameObject.layer = gameObject.layer;
        }

        model.SetActive(true);

        // The countdown runs even if the leave time has already passed. In that case the first
        // redraw finds a negative span and closes it.
        isUpdateTime = true;        
        tempTimeSpan = overTime.Subtract(GameActivities.Instance.nowTime);
        if (tempTimeSpan.TotalSeconds>0)
        {
            label_MonsterLeftTime.text = string.Format("{0:00}:{1:00}:{2:00}", tempTimeSpan.Hours, tempTimeSpan.Minutes, tempTimeSpan.Seconds);
        }

        // Energy below 12 shows a partial bar, so 9 gives 0.75. The countdown starts only if
        // GetNextHour returns a positive span.
        GameInfect.Instance.infect_Data.RefreshEnergyTime();
        energyCount = GameInfect.Instance.infect_Data.energy;
        int maxCount = 12;
        if (energyCount < maxCount)
        {
            energy_Slider.sliderValue = (float)energyCount / (float)maxCount;
            energyTimeSpan = GameInfect.Instance.infect_Data.GetNextHour();
            if (energyTimeSpan.TotalSeconds > 0)
            {
                regainEnergy = true;
                label_EnergyLeftTime.gameObject.SetActive(true);
                label_EnergyLeftTime.text = string.Format("{0:00}:{1:00}:{2:00}", energyTimeSpan.Hours, energyTimeSpan.Minutes, energyTimeSpan.Seconds);
            }
        }
        else
        {
            energy_Slider.sliderValue = 1;
            regainEnergy = false;
            label_EnergyLeftTime.gameObject.SetActive(false);
        }
        
        label_PlayerEnergy.text = energyCount + "/" + maxCount;

        // The buy button shows only while infect_Data.energyCount is below the limit
        // GetBuyEnergyCount returns for the player's VIP level.
        if (GameInfect.Instance.infect_Data.energyCount<ClientVipData.Instance.GetBuyEnergyCount(GamePlayer.Instance.data.vipLevel))
        {
            bt_Buy.SetActive(true);
            bt_noBuy.SetActive(false);
        }
        else
        {
            bt_Buy.SetActive(false);
            bt_noBuy.SetActive(true);
        }
    }

    /// <summary>
    /// Adds up frame time and redraws only after a full refreshTimeDis. When the span goes negative
    /// the countdown is hidden and stopped.
    /// </summary>
    void UpdateLeftTime()
    {
        currentTime += Time.deltaTime;
        if (currentTime >= refreshTimeDis)
        {
            currentTime = 0.0f;
            tempTimeSpan = overTime.Subtract(GameActivities.Instance.nowTime);
            if (tempTimeSpan.TotalSeconds >= 0)
            {
                label_MonsterLeftTime.text = string.Format("{0:00}:{1:00}:{2:00}", tempTimeSpan.Hours, tempTimeSpan.Minutes, tempTimeSpan.Seconds);   
            }
            else
            {
                CloseReciprocal();
            }
        }
    }

    /// <summary>
    /// When the next-gain span runs out, it refreshes energy from the data and redraws the bar. It
    /// keeps counting if energy is still below 12 and stops at full.
    /// </summary>
    void UpdateEnergyLeftTime()
    {
        energyTime += Time.deltaTime;
        if (energyTime >= refreshTimeDis)
        {
            energyTime = 0.0f;
            energyTimeSpan = GameInfect.Instance.infect_Data.GetNextHour();
            if (energyTimeSpan.TotalSeconds >= 0)
            {
                label_EnergyLeftTime.text = string.Format("{0:00}:{1:00}:{2:00}", energyTimeSpan.Hours, energyTimeSpan.Minutes, energyTimeSpan.Seconds);            
            }
            else
            {
                GameInfect.Instance.infect_Data.RefreshEnergyTime();

                energyCount = GameInfect.Instance.infect_Data.energy;
                int tempMaxCount = 12;

                if (energyCount < tempMaxCount)
                {
                    energy_Slider.sliderValue = (float)energyCount / (float)tempMaxCount;
                    energyTimeSpan = GameInfect.Instance.infect_Data.GetNextHour();
                    label_PlayerEnergy.text = energyCount + "/" + tempMaxCount;
                }
                else
                {
                    regainEnergy = false;
                    label_EnergyLeftTime.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Redraws HP from the updated monster data. At zero HP or less the countdown is closed, and
    /// that also blocks further attacks.
    /// </summary>
    public void RefreshMonsterCallBack(string messageId)
    {
        GameInfectMonsterCtrl clientInfect = GameInfect.Instance.GetGameInfectMonsterData(messageId);
        int monsterMaxHp = clientInfect.monsterMaxHp;
        int monsterLeftHp = clientInfect.monsterLeftHp;

        label_MonsterHP.text = monsterLeftHp + "/" + monsterMaxHp;
        hp_Slider.sliderValue = (float)monsterLeftHp / (float)monsterMaxHp;
        if (monsterLeftHp<=0)
        {
            CloseReciprocal();
        }
    }

    /// <summary>
    /// Redraws energy after a purchase and stops the regain countdown if the purchase filled the
    /// bar.
    /// </summary>
    public void BuyEnergyCallBack()
    {
        energyCount = GameInfect.Instance.infect_Data.energy;
        int tempMaxCount = 12;

        if (energyCount < tempMaxCount)
        {
            energy_Slider.sliderValue = (float)energyCount / (float)tempMaxCount;
        }
        else
        {
            energy_Slider.sliderValue = 1;
            regainEnergy = false;
            label_EnergyLeftTime.gameObject.SetActive(false);
        }
        label_PlayerEnergy.text = energyCount + "/" + tempMaxCount;
    }

    /// <summary>
    /// The server's pre-hit reply for this monster closes the parent God screen and loads the Pvb
    /// fight scene. A reply for any other id is only logged.
    /// </summary>
    public void PreHitCallBack(string messageId)
    {
        if (messageId == MessageId)
        {
            GameUI_God.Ins.CloseDestroy();
            PELTERIA_SceneManager.Ins.BeginLoadFightScene(SceneManager.SCENE.Pvb, FightType.None);
        }
        else
        {
            Debug.LogError(messageId + "preHitError!!!!");
        }

    }
    /// <summary>
    /// Clearing isUpdateTime stops the countdown and also makes both attack buttons do nothing.
    /// </summary>
    void CloseReciprocal()
    {
        isUpdateTime = false;
        label_MonsterLeftTime.transform.parent.gameObject.SetActive(false);
    }
    /// <summary>
    /// A single attack costs 1 energy. If the player has less, a notice is shown instead of sending
    /// the request.
    /// </summary>
    public void ClickDefaultAttack()
    {
        if (!isUpdateTime)
            return;

        if (energyCount < 1)
        {
            OpenConfirmEnergyDeficiency();
            return;
        }
        ServerInfect.Instance.PreHit(MessageId, 1);
    }

    /// <summary>
    /// A double attack needs at least 2 energy and sends a hit count of 2.
    /// </summary>
    public void ClickDoubleAttack()
    {
        if (!isUpdateTime)
            return;
        if (energyCount < 2)
        {
            OpenConfirmEnergyDeficiency();
            return;
        }
        ServerInfect.Instance.PreHit(MessageId, 2);
    }

    /// <summary>
    /// The gem price comes from the number of energy purchases already made. If the player can pay,
    /// a confirm dialog quotes it; if not, the charge dialog opens.
    /// </summary>
    public void ClickBuyEnergy()
    {
        int payDiamond = ClientInfectData.Instance.GetBuyEnergyCount(GameInfect.Instance.infect_Data.energyCount);
        if (GamePlayer.Instance.JudgeEnoughGems(payDiamond))
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.ALL, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_144) + payDiamond + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_145));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            GameUI_Confirm.Ins.clickConfirmCallBack += BuyEnergyConfirmCallBack;
            GameUI_Confirm.Ins.clickCancelCallBack += BuyEnergyCancelCallBack;
        }
        else
        {
            Game_Con_ChargeDialog.Ins.InstanceUIObj();
            GameUI_CallBack.Instance.gameChargeDialogOkCallBack += HandlegameChargeDialogOkCallBack;
            GameUI_CallBack.Instance.gameChargeDialogCloseCallBack += HandlegameChargeDialogCloseCallBack;
        }
    }

    void HandlegameChargeDialogCloseCallBack()
    {
        GameUI_CallBack.Instance.gameChargeDialogOkCallBack -= HandlegameChargeDialogOkCallBack;
        GameUI_CallBack.Instance.gameChargeDialogCloseCallBack -= HandlegameChargeDialogCloseCallBack;
    }

    /// <summary>
    /// While the charge panel is open this screen is hidden, and it reappears when the panel's
    /// close event fires.
    /// </summary>
    void HandlegameChargeDialogOkCallBack()
    {
        GameUI_CallBack.Instance.gameChargeDialogOkCallBack -= HandlegameChargeDialogOkCallBack;
        GameUI_CallBack.Instance.gameChargeDialogCloseCallBack -= HandlegameChargeDialogCloseCallBack;
        HideUI();
        GameUI_CallBack.Instance.gameChargePanelCloseCallback += HandlegameChargePanelCloseCallback;
    }
    void HandlegameChargePanelCloseCallback()
    {
        GameUI_CallBack.Instance.gameChargePanelCloseCallback -= HandlegameChargePanelCloseCallback;
        AppearUI();
    }

    /// <summary>
    /// Both confirm handlers remove each other as well as themselves, so whichever button is
    /// pressed, nothing stays attached to the shared confirm dialog.
    /// </summary>
    void BuyEnergyCancelCallBack()
    {
        GameUI_Confirm.Ins.clickConfirmCallBack -= BuyEnergyConfirmCallBack;
        GameUI_Confirm.Ins.clickCancelCallBack -= BuyEnergyCancelCallBack;
    }
    void BuyEnergyConfirmCallBack()
    {
        GameUI_Confirm.Ins.clickConfirmCallBack -= BuyEnergyConfirmCallBack;
        GameUI_Confirm.Ins.clickCancelCallBack -= BuyEnergyCancelCallBack;
        ServerInfect.Instance.BuyEnergy();
    }

    void OpenConfirmEnergyDeficiency()
    {
        GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_146));
        GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
    }
    /// <summary>
    /// Asks the player to confirm that the monster is gone; confirming closes the God screen
    /// through ClickClose.
    /// </summary>
    void OpenConfirmMonsterDie()
    {
        GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_147));
        GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
        GameUI_Confirm.Ins.clickConfirmCallBack += ConfirmMonsterDieCallBack;
        GameUI_Confirm.Ins.clickCancelCallBack += HandleclickCancelCallBack;

    }

    void HandleclickCancelCallBack()
    {
        GameUI_Confirm.Ins.clickConfirmCallBack -= ConfirmMonsterDieCallBack;
        GameUI_Confirm.Ins.clickCancelCallBack -= HandleclickCancelCallBack;
    }

    public void ConfirmMonsterDieCallBack()
    {
        GameUI_Confirm.Ins.clickConfirmCallBack -= ConfirmMonsterDieCallBack;
        GameUI_Confirm.Ins.clickCancelCallBack -= HandleclickCancelCallBack;
        GameUI_God.Ins.ClickClose();
    }
}
