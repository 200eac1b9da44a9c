/*
 * Runs a lucky-draw wheel screen: it fills the wheel slots from the activity's draw configuration,
 * shows points and box progress, counts down the activity's remaining time, and turns draw button
 * clicks into draw requests. Clicks that cost diamonds first go through a confirmation dialog
 * whose confirm callback sends the request. A single-draw result only records a 1-based target
 * slot and starts the spin; Update then steps a highlight around the slots, slows it, and stops on
 * that slot before showing the drops and refreshing points. Ten-draw results skip the spin and
 * show the drops at once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameUI_ZhuanPan : GameUI
{
    /// <summary>
    /// Starting interval in seconds between highlight steps; drawFrequency is reset to it when a
    /// spin stops.
    /// </summary>
    private const float FREQUENCY = 0.1f;
    public static GameUI_ZhuanPan Ins;
    public GameUI_Ctrl_ZhuanPanDialog AwarkDialog;
    public UILabel leftTime;
    public UILabel tip;
    public UILabel scoreText;
    public int score;
    public GameObject[] boxs;
    public UISprite[] boxsSprite;
    public UILabel[] boxsLabel;
    public UISlider scoreSlider;
    public GameObject[] items;
    public UITexture[] item_bgs;
    public UITexture[] item_icons;
    public UILabel[] item_count;
    public UILabel[] item_type;
    public GameObject chooseItme;
    public GameObject collider;
    /// <summary>
    /// 1-based index of the slot holding the won item, so slot 0 is stored as 1; -1 means no target
    /// yet.
    /// </summary>
    public int targetIndex = -1;
    List<GameDropCtrl> getList;
    bool isbeginDraw;
    /// <summary>
    /// Slot where the previous spin stopped; it sets how fast the next spin slows down.
    /// </summary>
    int lastIndex;
    int curIndex;
    int indexCount;//抽几次
    int stopIndexCount;//延迟停止
    /// <summary>
    /// Current interval between highlight steps; it grows during the slowdown phase.
    /// </summary>
    float drawFrequency = FREQUENCY;
    float dtime;

    void Awake()
    {
        Ins = this;
        // Init runs before the activity callbacks are subscribed, so the slots and labels exist
        // before any draw result can arrive.
        Init();
        InitCallBack();

    }

    public override void Init()
    {
        InitDrawItems();
        ZhuanPanRefreshBoxInfo();
        if (GameActivities.Instance.CanLucky)
            CheckTime();

    }

    /// <summary>
    /// 初始化  装备以及宝物  转盘抽奖物品
    /// </summary>
    void InitDrawItems()
    {
        // Each config entry i fills slot i of items, item_icons, item_bgs, item_count and
        // item_type, so those arrays need at least opDrop.Length entries. Entry types with no case
        // below leave their slot unchanged.
        OpDropCtrl[] opDrop = GameActivities.Instance.configDrawItem;
        for (int i = 0; i < opDrop.Length; ++i)
        {
            DropType t = (DropType)opDrop[i].dropType;
            switch (t)
            {
                case DropType.CARD:
                    items[i].GetComponent<GameUI_Ctrl_Icon>().Init(opDrop[i].dropId, DropType.CARD);
                    ClientCardCtrl clientCardCtrl = ClientCardData.Instance.GetClientCardCtrl(opDrop[i].dropId);
                    item_icons[i].mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(clientCardCtrl.icon);
                    item_bgs[i].mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon("Q_Lv" + clientCardCtrl.quality);
                    item_bgs[i].transform.localScale = new Vector3(90, 90, 0);
                    item_count[i].text = "X" + opDrop[i].count.ToString();
                    item_type[i].text = string.Empty;
                    break;
                case DropType.CardChip:
                    items[i].GetComponent<GameUI_Ctrl_Icon>().Init(opDrop[i].dropId, DropType.CARD);
                    ClientCardCtrl chipCtrl = ClientCardData.Instance.GetClientCardCtrl(opDrop[i].dropId);
                    item_icons[i].mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(chipCtrl.icon);
                    item_bgs[i].mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon("Q_Lv" + chipCtrl.quality);
                    item_bgs[i].transform.localScale = new Vector3(90, 90, 0);
                    item_count[i].text = "X" + opDrop[i].count.ToString();
                    // The type label shows only the first character of the localized string.
                    item_type[i].text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_53).Substring(0, 1);
                    break;
                case DropType.EQUIP:
                    items[i].GetComponent<GameUI_Ctrl_Icon>().Init(opDrop[i].dropId, DropType.EQUIP);
                    ClientEquipmentCtrl clientEquipCtrl = ClientEquipment.Instance.GetEquipCtrl(opDrop[i].dropId);
                    item_icons[i].mainTexture = HxSingleton<HxIO>.Ins.LoadEquip(clientEquipCtrl.icon);
                    // Equipment slots hide the background texture instead of loading a quality
                    // frame.
                    item_bgs[i].gameObject.SetActive(false);
                    item_count[i].text = "X" + opDrop[i].count.ToString();
                    item_type[i].text = string.Empty;
                    break;
                case DropType.EquipmentChip:
                    items[i].GetComponent<GameUI_Ctrl_Icon>().Init(opDrop[i].dropId, DropType.EQUIP);
                    ClientEquipmentCtrl clientEquipmentChip = ClientEquipment.Instance.GetEquipCtrl(opDrop[i].dropId);
                    item_icons[i].mainTexture = HxSingleton<HxIO>.Ins.LoadEquip(clientEquipmentChip.icon);
                    item_bgs[i].gameObject.SetActive(false);
                    item_count[i].text = "X" + opDrop[i].count.ToString();
                    item_type[i].text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_50).Substring(0, 1);
                    break;
                case DropType.GEM:
                    // Gem and gold slots close the icon's collider instead of calling Init with an
                    // item id.
                    items[i].GetComponent<GameUI_Ctrl_Icon>().CloseCollider();
                    item_icons[i].mainTexture = HxSingleton<HxIO>.Ins.LoadOther("gem");
                    item_bgs[i].mainTexture = HxSingleton<HxIO>.Ins.LoadItem("bg");
                    item_bgs[i].transform.localScale = new Vector3(80, 80, 0);
                    item_count[i].text = "X" + opDrop[i].count.ToString();
                    item_type[i].text = string.Empty;
                    break;
                case DropType.GOLD:
                    items[i].GetComponent<GameUI_Ctrl_Icon>().CloseCollider();
                    item_icons[i].mainTexture = HxSingleton<HxIO>.Ins.LoadOther("gold");
                    item_bgs[i].mainTexture = HxSingleton<HxIO>.Ins.LoadItem("bg");
                    item_bgs[i].transform.localScale = new Vector3(80, 80, 0);
                    item_count[i].text = "X" + opDrop[i].count.ToString();
                    item_type[i].text = string.Empty;
                    break;
                case DropType.ITEM:
                    items[i].GetComponent<GameUI_Ctrl_Icon>().Init(opDrop[i].dropId, DropType.ITEM);
                    ClientItemCtrl clientItemCtrl = ClientItemData.Instance.GetClientItemCtrl(opDrop[i].dropId);
                    item_icons[i].mainTexture = HxSingleton<HxIO>.Ins.LoadItem(clientItemCtrl.icon);
                    item_bgs[i].mainTexture = HxSingleton<HxIO>.Ins.LoadItem("bg");
                    item_bgs[i].transform.localScale = new Vector3(90, 90, 0);
                    item_count[i].text = "X" + opDrop[i].count.ToString();
                    item_type[i].text = string.Empty;
                    break;
            }
        }
    }

    /// <summary>
    /// 刷新积分奖励信息
    /// </summary>
    void ZhuanPanRefreshBoxInfo()
    {
        tip.text = "Every draw will get " + GameActivities.Instance.configPointGet + " points, " + GameActivities.Instance.configFreeTime + " times free everyday";
        score = GameActivities.Instance.MyPoint;
        // Points map onto the slider out of 100, clamped: 45 points gives 0.45, and 150 gives 1.
        scoreSlider.sliderValue = Mathf.Clamp01(score / 100.0f);
        scoreText.text = score.ToString();
        int amount = GameActivities.Instance.configBox.Count;
        // One box widget is shown and filled for each configured box, so boxs needs at least
        // configBox.Count entries.
        for (int i = amount - 1; i >= 0; i--)
        {
            boxs[i].SetActive(true);
            boxs[i].GetComponent<GameUI_Ctrl_ZhuanPanProgress>().InitData(GameActivities.Instance.configBox[i]);
        }

    }

    /// <summary>
    /// 打开领取积分奖励界面
    /// </summary>
    public void OpenBoxDialog(JiFenBox jifenBox)
    {
        AwarkDialog.InitData(jifenBox);
        AwarkDialog.gameObject.SetActive(true);
    }

    /// <summary>
    /// 关闭领取积分奖励界面
    /// </summary>
    public void CloseBoxDialog()
    {
        AwarkDialog.gameObject.SetActive(false);
    }

    /// <summary>
    /// 转动转盘
    /// </summary>
    void Update()
    {
        if (isbeginDraw)
        {
            // The highlight moves one slot each time the accumulated time passes the current
            // interval, at first about every 0.1 s.
            if (dtime > drawFrequency)
            {
                curIndex++;

                // The highlight wraps from the last slot back to slot 0.
                if (curIndex > items.Length - 1)
                    curIndex = 0;


                indexCount++;

                chooseItme.transform.localPosition = items[curIndex].transform.localPosition;

                // For the first 28 steps the wheel spins at a constant rate. Slowdown starts only
                // once targetIndex is positive; until then the wheel keeps spinning at its current
                // rate.
                if (indexCount >= 28)
                {
                    if (targetIndex > 0)
                    {
                        // Each slowdown step makes the interval longer. With lastIndex 0, each
                        // step adds 0.5/14 ≈ 0.036 s, so after 15 steps the interval is about 0.64
                        // s.
                        drawFrequency += 0.5f / (lastIndex + 14);

                        stopIndexCount++;

                        if (stopIndexCount > 14)
                        {
                            // The stop is allowed only after more than 14 slowdown steps, and only
                            // when the 0-based highlight reaches the 1-based target.
                            if (curIndex == targetIndex - 1)
                            {
                                drawFrequency = FREQUENCY;
                                indexCount = 0;
                                stopIndexCount = 0;
                                isbeginDraw = false;
                                dtime = 0;
                                targetIndex = -1;
                                // All spin counters are reset here so the next draw starts a fresh
                                // spin, and the stop slot is kept for the next slowdown rate.
                                lastIndex = curIndex;
                                collider.SetActive(false);

                                GameTools.ShowDrops(getList, transform);

                                ZhuanPanRefreshBoxInfo();
                                Debug.Log("stop");
                                return;
                            }
                        }
                    }
                }
                dtime = 0;
            }
            // Time accumulates every frame, including the frame that moved the highlight.
            dtime += Time.deltaTime;
        }
    }

    /// <summary>
    /// 倒计时
    /// </summary>
    void CheckTime()
    {
        TimeSpan span = GameActivities.Instance.luckyLeftTime;

        leftTime.text =
            span.Days.ToString() + GameLanguage.EnDay
            + span.Hours.ToString() + GameLanguage.EnHour
             + span.Minutes.ToString() + GameLanguage.EnMin
              + span.Seconds.ToString() + GameLanguage.EnSec;

        // Reschedules itself each second. CloseUI cancels it, and Init starts it only while the
        // activity allows lucky draws.
        Invoke("CheckTime", 1);
    }

    public override void InitCallBack()
    {
        GameActivities.Instance.gameTenCallBack += DrawTenCallBack;
        GameActivities.Instance.gameOneCallBack += DrawOneCallBack;
        GameActivities.Instance.gameGetLuckyAwarkCallBack += GetAwardCallBack;
    }
    public override void UnitCallBack()
    {
        // Removes exactly the three handlers that InitCallBack added.
        base.UnitCallBack();
        GameActivities.Instance.gameTenCallBack -= DrawTenCallBack;
        GameActivities.Instance.gameOneCallBack -= DrawOneCallBack;
        GameActivities.Instance.gameGetLuckyAwarkCallBack -= GetAwardCallBack;
    }

    public override void OpenUI(GameUIType _type)
    {
        base.OpenUI(_type);
    }
    public override void CloseUI(GameUIType type)
    {
        // Unloads unused assets and destroys this object; the base CloseUI is not called.
        Close();
        CancelInvoke("CheckTime");
    }

    /// <summary>
    /// 关闭转盘界面
    /// </summary>
    public void ClickClose()
    {
        CloseUI(GameUIType.NONE);

        if (GameUI_TotalHuoDong.Ins != null)
            GameUI_TotalHuoDong.Ins.Close();

    }
    void Close()
    {
        Resources.UnloadUnusedAssets();
        Destroy(gameObject);
    }

    /// <summary>
    /// 抽一次按钮事件  
    /// </summary>
    public void ClickOne()
    {
        // The network overlay opens only when a draw request is sent, so it is not showing
        // while the diamond confirmation is up.
        if (GameActivities.Instance.remainFreeTime > 0)
        {
            GameUI_Neting.Ins.OpenUI(GameUIType.NONE);
            ServerActivities.Instance.ServerLuckyOne();
        }
        else
        {
            int gemCost = GameActivities.Instance.configGemCost;
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.ALL, string.Format("Are you sure spend {0} diamonds drawing once?", gemCost));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            // The handler removes itself on confirm; a dismissed dialog is destroyed with it, so no
            // later confirm fires it.
            GameUI_Confirm.Ins.clickConfirmCallBack += HandleclickOneConfirmCallBacks;
        }
    }
    void HandleclickOneConfirmCallBacks()
    {
        // The handler unsubscribes before sending, so a later confirm does not send a second draw.
        GameUI_Confirm.Ins.clickConfirmCallBack -= HandleclickOneConfirmCallBacks;
        GameUI_Neting.Ins.OpenUI(GameUIType.NONE);
        ServerActivities.Instance.ServerLuckyOne();
    }

    /// <summary>
    /// 抽10次按钮事件
    /// </summary>
    public void ClickTen()
    {
        if (GameActivities.Instance.remainFreeTime < 10)
        {
            // Only the draws beyond the free ones cost diamonds. With a cost of 20 and 3 free
            // draws left, the cost is 20 × 7 = 140.
            int gemCost = GameActivities.Instance.configGemCost * (10 - GameActivities.Instance.remainFreeTime);
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.ALL, string.Format("Are you sure spend {0} diamonds drawing 10 times?(free {1} times)", gemCost,GameActivities.Instance.remainFreeTime));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            GameUI_Confirm.Ins.clickConfirmCallBack += HandleclickTenConfirmCallBacks;
        }
        else
        {

            GameUI_Neting.Ins.OpenUI(GameUIType.NONE);
            GameActivities.Instance.GameLuckyTen();
        }
    }
    void HandleclickTenConfirmCallBacks()
    {
        GameUI_Confirm.Ins.clickConfirmCallBack -= HandleclickTenConfirmCallBacks;
        GameUI_Neting.Ins.OpenUI(GameUIType.NONE);
        GameActivities.Instance.GameLuckyTen();
    }
    void DrawOneCallBack(List<GameDropCtrl> drop)
    {
        Debug.Log("droptype:" + drop[0].type + "id:" + drop[0].id + "count:" + drop[0].count);

        // 相应的物品对应转盘的index targetIndex
        OpDropCtrl[] opDrop = GameActivities.Instance.configDrawItem;
        // Every config slot is checked against every dropped entry, and the last match sets
        // targetIndex. If nothing matches, targetIndex keeps its value.
        for (int i = 0; i < opDrop.Length; i++)
        {
            for (int aIndex = 0; aIndex < drop.Count; ++aIndex)
            {
                // Gem and gold entries match on type and count only, since they have no item id.
                if (drop[aIndex].type == DropType.GEM || drop[aIndex].type == DropType.GOLD)
                {
                    if ((int)drop[aIndex].type == opDrop[i].dropType && opDrop[i].count == drop[aIndex].count)
                        targetIndex = i + 1;
                }
                else if(drop[aIndex].type == DropType.CARD && (int)drop[aIndex].type == opDrop[i].dropType)
                {
                    // Card drops carry an owned-card key; the card id is looked up in the player's
                    // card dictionary and compared with the slot's drop id.
                    if(GameCards.Instance.dic[drop[aIndex].id].cardId.Equals(opDrop[i].dropId) && opDrop[i].count == drop[aIndex].count)
                    {
                        targetIndex = i + 1;
                    }
                }
                else if(drop[aIndex].type == DropType.EQUIP && (int)drop[aIndex].type == opDrop[i].dropType)
                {
                    // Equipment is resolved the same way, through the equipment dictionary, to its
                    // equipId.
                    if(GameEquipment.Instance.dic[drop[aIndex].id].equipId.Equals(opDrop[i].dropId) && opDrop[i].count == drop[aIndex].count)
                    {
                        targetIndex = i + 1;
                    }
                }
                else if (opDrop[i].dropType == (int)drop[aIndex].type && opDrop[i].dropId == drop[aIndex].id && opDrop[i].count == drop[aIndex].count)
                    targetIndex = i + 1;

            }
        }
        // The drops are kept so Update can show them once the wheel stops.
        getList = drop;
        GameUI_Neting.Ins.CloseUI(GameUIType.NONE);
        collider.SetActive(true);
        // Starting the spin here hands control to Update; the collider is switched on for the spin
        // and switched off again when it stops.
        isbeginDraw = true;


    }

    void DrawTenCallBack(List<GameDropCtrl> list)
    {

        getList = list;

        // Ten draws show their drops right away, with no spin.
        GameTools.ShowDrops(list, transform);
        GameUI_Neting.Ins.CloseUI(GameUIType.NONE);
        ZhuanPanRefreshBoxInfo();
    }

    void GetAwardCallBack(List<GetItemCtrl> drop)
    {
        GameUI_MainManager.uiManager.OpenGetItem(drop, transform);
        ZhuanPanRefreshBoxInfo();

        // After the box reward arrives, the points are refreshed and the reward dialog closes.
        CloseBoxDialog();
    }

}
