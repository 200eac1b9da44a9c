/*
 * Shows the cumulative-spending reward panel: a countdown, the amount spent so far, an info text
 * and one row per cost tier. Start runs Init and then subscribes to the claim callback. Update
 * then adds one row per frame from GameActivities.Instance.costList until all tiers are shown.
 * ClickAward sends the claim, and the callback shows the obtained items and refreshes the built
 * rows against nowCostIndex. CloseUI cancels the countdown loop and destroys the panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameUI_AwardCost : GameUI
{
    /// <summary>
    /// 倒计时
    /// </summary>
    public UILabel leftTime;

    /// <summary>
    /// 本次累积的消费
    /// </summary>
    public UILabel nowCostGem;

    /// <summary>
    /// 初始位置
    /// </summary>
    public Vector3 startPos;
    /// <summary>
    /// 基础偏移量
    /// </summary>
    public float offY;
    /// <summary>
    /// Next cost tier to build. Update builds one row per frame and increments this until it
    /// reaches costList.Count.
    /// </summary>
    public int nowInitIndex;
    List<GameUI_Ctrl_Award> lists;
    public GameObject baseItem;
    public Transform table;

	public UILabel info;

    void Start()
    {
        Init();
        InitCallBack();
    }

    void Update()
    {
        if (nowInitIndex < GameActivities.Instance.costList.Count)
        {
            GameObject item = (GameObject)GameObject.Instantiate(baseItem);
            item.SetActive(true);
            item.transform.parent = table;
            // Row positions step by offY from startPos: with offY = -80 the fourth row (index 3)
            // is 240 below startPos.
            item.transform.localPosition = startPos + new Vector3(0, offY, 0) * nowInitIndex;
            GameUI_Ctrl_Award ctrl = item.GetComponent<GameUI_Ctrl_Award>();
            ctrl.costCtrl = GameActivities.Instance.costList[nowInitIndex];
            lists.Add(ctrl);
            // Every row receives the same current tier, and GameUI_Ctrl_Award uses it to decide
            // between claim button, disabled button and tag.
            ctrl.nowIndex = GameActivities.Instance.nowCostIndex;
            ctrl.Init();
            nowInitIndex++;
        }
    }

    void CheckTime()
    {
        TimeSpan time = GameActivities.Instance.awardCostLeftTime;
        // Days, hours, minutes and seconds are each followed by their language suffix with no
        // separator.
        this.leftTime.text = time.Days + GameLanguage.EnDay + time.Hours + GameLanguage.EnHour + time.Minutes + GameLanguage.EnMin + time.Seconds + GameLanguage.EnSec;
        // Runs again every second until CloseUI cancels it.
        Invoke("CheckTime", 1f);
    }

    public override void Init()
    {
        lists = new List<GameUI_Ctrl_Award>();

        // Without CanAwardCost the countdown is never started and leftTime is left unchanged.
        if (GameActivities.Instance.CanAwardCost)
            CheckTime();

        this.nowCostGem.text = GameActivities.Instance.awardCostNowCost.ToString();

		// Uses costData[0], so at least one cost entry must exist before Init runs.
		this.info.text = ServerActivities.Instance.costData[0].info;
    }

    public override void InitCallBack()
    {
        GameActivities.Instance.gameOpAwardCostCallBack += AwardCallBack;

    }
    public override void UnitCallBack()
    {
        base.UnitCallBack();
        GameActivities.Instance.gameOpAwardCostCallBack -= AwardCallBack;
    }

    public override void OpenUI(GameUIType _type)
    {
        base.OpenUI(_type);
    }

    public override void CloseUI(GameUIType type)
    {
        // Skips base.CloseUI; Close unloads unused assets and destroys the panel object.
        Close();
        CancelInvoke("CheckTime");
    }

    /// <summary>
    /// 关闭
    /// </summary>
    public void ClickClose()
    {
        CloseUI(GameUIType.NONE);
        if(GameUI_TotalHuoDong.Ins != null)
        {
            GameUI_TotalHuoDong.Ins.Close();
        }
    }
    void Close()
    {
        Resources.UnloadUnusedAssets();
        UnityEngine.Object.Destroy(this.gameObject);
    }

    public void ClickAward(GameObject obj)
    {
        GameActivities.Instance.OpAwardCost();
    }

    void AwardCallBack(List<GetItemCtrl> list)
    {
        // After a claim every existing row is re-initialised with the new nowCostIndex; rows built
        // later read it on creation.
        GameUI_MainManager.uiManager.OpenGetItem(list, this.transform);
        for (int i = 0; i < lists.Count; i++)
        {
            lists[i].nowIndex = GameActivities.Instance.nowCostIndex;
            lists[i].Init();
        }
    }
}
