/*
 * Shows the cumulative-charge reward panel: a countdown, the amount charged so far, an info text
 * and one row per charge tier. Start runs Init and then subscribes to the claim callback. Update
 * then builds one row per frame from GameActivities.Instance.chargeList until every tier has a
 * row. ClickAward asks GameActivities to claim, and the callback shows the obtained items and
 * refreshes every built row against the new current tier. CloseUI stops the one-second countdown
 * loop and destroys the panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameUI_AwardCharge : GameUI
{
    /// <summary>
    /// 倒计时
    /// </summary>
    public UILabel leftTime;

    /// <summary>
    /// 本次累积的充值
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
    /// Next tier to build. Update advances it by one per frame, so the rows appear over several
    /// frames rather than all at once.
    /// </summary>
    public int nowInitIndex;
    List<GameUI_Ctrl_AwardCharge> lists;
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
        if(nowInitIndex < GameActivities.Instance.chargeList.Count)
        {
            GameObject item= (GameObject)GameObject.Instantiate(baseItem);
            item.SetActive(true);
            item.transform.parent = table;
            // Layout example: with offY = -80, the row for tier 3 sits at startPos.y - 240, so a
            // negative offY stacks rows downwards.
            item.transform.localPosition = startPos + new Vector3(0, offY, 0) * nowInitIndex;
            GameUI_Ctrl_AwardCharge ctrl = item.GetComponent<GameUI_Ctrl_AwardCharge>();
            ctrl.chargeCtrl = GameActivities.Instance.chargeList[nowInitIndex];
            lists.Add(ctrl);
            // Every row gets the same current tier index, and GameUI_Ctrl_AwardCharge compares it
            // with its own tier to pick which button or tag to show.
            ctrl.nowIndex = GameActivities.Instance.nowChargeIndex;
            ctrl.Init();
            nowInitIndex++;
        }
    }

    void CheckTime()
    {
        TimeSpan time = GameActivities.Instance.awardChargeLeftTime;
        // For 1 day 2 hours 3 minutes 4 seconds the label is 1, EnDay, 2, EnHour, 3, EnMin, 4,
        // EnSec joined with no separators.
        this.leftTime.text = time.Days + GameLanguage.EnDay + time.Hours + GameLanguage.EnHour + time.Minutes + GameLanguage.EnMin + time.Seconds + GameLanguage.EnSec;
        // Reschedules itself every second; only the CancelInvoke in CloseUI ends the loop.
        Invoke("CheckTime", 1f);
    }

    public override void Init()
    {
        lists = new List<GameUI_Ctrl_AwardCharge>();

        // The countdown starts only while CanAwardCharge holds; otherwise leftTime keeps whatever
        // text it already had.
        if (GameActivities.Instance.CanAwardCharge)
            CheckTime();

        this.nowCostGem.text = GameActivities.Instance.awardChargeNowCharge.ToString();

		// Reads the first entry, so chargeData needs at least one element when the panel opens.
		this.info.text = ServerActivities.Instance.chargeData[0].info;
    }

    public override void InitCallBack()
    {
        GameActivities.Instance.gameOpAwardChargeCallBack += AwardCallBack;

    }
    public override void UnitCallBack()
    {
        base.UnitCallBack();
        GameActivities.Instance.gameOpAwardChargeCallBack -= AwardCallBack;
    }

    public override void OpenUI(GameUIType _type)
    {
        base.OpenUI(_type);
    }

    public override void CloseUI(GameUIType type)
    {
        // Does not call base.CloseUI. Close unloads unused assets and destroys this panel's
        // GameObject.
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
        GameActivities.Instance.OpAwardCharge();
    }

    void AwardCallBack(List<GetItemCtrl> list)
    {
        // Rows not yet built read nowChargeIndex themselves when Update creates them, so only the
        // rows already in lists need this refresh.
        GameUI_MainManager.uiManager.OpenGetItem(list, this.transform);
        for (int i = 0; i < lists.Count; i++)
        {
            lists[i].nowIndex = GameActivities.Instance.nowChargeIndex;
            lists[i].Init();
        }
    }
}
