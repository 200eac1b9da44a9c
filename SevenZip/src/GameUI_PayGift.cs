/*
 * Drives a points-exchange panel with three views: a main view with points, countdown and rules, a
 * gift list, and a points ranking. Awake subscribes the gift and rank callbacks and fills the main
 * view, and RefreshTime then updates the countdown every second. Each list uses a fixed pool of
 * rows. Once a list has seven or more entries, Update checks every frame whether the rows have
 * drifted from triggerObj and moves the row at one end to the other end with a new entry. Buying a
 * gift shows a waiting screen until the callback shows the items and rebuilds the gift rows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameUI_PayGift : GameUI
{
    /// <summary>
    /// 活动兑换奖励
    /// </summary>
    public GameObject exRewardItemManager;

    /// <summary>
    /// 主面板
    /// </summary>
    public GameObject mMain;

    /// <summary>
    /// 积分排行
    /// </summary>
    public GameObject mPointRank;

    /// <summary>
    /// 神秘礼包
    /// </summary>
    public GameObject mCharge;

    /// <summary>
    /// 玩家目前的积分
    /// </summary>
    public UILabel mPayPoint;

    /// <summary>
    /// 活动剩余时间
    /// </summary>
    public UILabel mResTime;

    /// <summary>
    /// 活动规则
    /// </summary>
    public UILabel mRuler;

    /// <summary>
    /// Reference point for the recycling checks; row offsets are measured from its world y.
    /// </summary>
    public GameObject triggerObj; 

    /// <summary>
    /// Pool of gift rows in their original order. chargeList is the working order that
    /// CheckChargePos rotates, and InitChargeData copies this order back into it, so both lists
    /// need the same length.
    /// </summary>
    public List<GameUI_Ctrl_PaygiftChargeItem> mChargeList;
    public List<GameUI_Ctrl_PaygiftChargeItem> chargeList;
    public UITable chargeTable;
    /// <summary>
    /// True only with seven or more gifts; it gates CheckChargePos, which reads chargeList[6].
    /// </summary>
    bool chargeneedChange;
    public List<GameUI_Ctrl_PaygiftRankItem> mRankList;
    public List<GameUI_Ctrl_PaygiftRankItem> rankList;
    bool rankneedChange;
    public UITable rankTable;
    List<GameChargeGift> chargeGiftList;
    List<GameChargeGiftRank> chargeGiftRankList;
    void Awake()
    {
        // Callbacks are subscribed here in Awake; UnitCallBack removes the same two handlers.
        this.Init();
    }

    public override void Init()
    {
        InitCallBack();
        InitGameData();
    }

    public override void InitCallBack()
    {
        GameActivities.Instance.getChargeGiftRankCallBack += ChargeGiftRankHandler;
        GameActivities.Instance.gameChargeGiftCallBack += ChargeGiftCallBack;
    }

    public override void UnitCallBack()
    {
        GameActivities.Instance.getChargeGiftRankCallBack -= ChargeGiftRankHandler;
        GameActivities.Instance.gameChargeGiftCallBack -= ChargeGiftCallBack;
    }

    public override void CloseUI(GameUIType type)
    {
        base.CloseUI(type);
        Close();
    }

    void Close()
    {
        UnityEngine.Object.Destroy(this.gameObject);
    }

    void InitGameData()
    {
        this.mPayPoint.text = GameActivities.Instance.nowPoint.ToString();

        TimeSpan time = GameActivities.Instance.chargeGiftLeftTime;
        this.mResTime.text = time.Days + GameLanguage.EnDay + time.Hours + GameLanguage.EnHour + time.Minutes + GameLanguage.EnMin + time.Seconds + GameLanguage.EnSec;
		this.mRuler.text = GameActivities.Instance.info;

        // Starts the one-second countdown loop, which rewrites the label set just above.
        RefreshTime();
    }

    void RefreshTime()
    {
        TimeSpan time = GameActivities.Instance.chargeGiftLeftTime;
        this.mResTime.text = time.Days + GameLanguage.EnDay + time.Hours + GameLanguage.EnHour + time.Minutes + GameLanguage.EnMin + time.Seconds + GameLanguage.EnSec;

        Invoke("RefreshTime", 1f);
    }
    /// <summary>
    /// 关闭
    /// </summary>
    public void ClickClose()
    {
        CloseUI(GameUIType.NONE);
        if (GameUI_TotalHuoDong.Ins != null)
        {
            GameUI_TotalHuoDong.Ins.Close();
        }
    }

    /// <summary>
    /// CloseCharge and CloseRank do the same thing: show the main view and hide the gift and rank
    /// views.
    /// </summary>
    public void CloseCharge()
    {
        this.mMain.SetActive(true);
        this.mPointRank.SetActive(false);
        this.mCharge.SetActive(false);
    }

    public void CloseRank()
    {
        this.mMain.SetActive(true);
        this.mPointRank.SetActive(false);
        this.mCharge.SetActive(false);
    }

    public void ShowCharge()
    {
        InitChargeData();
        this.mMain.SetActive(false);
        this.mPointRank.SetActive(false);
        this.mCharge.SetActive(true);
        PlayerUIAnimation();
    }

    void InitChargeData()
    {
        chargeGiftList = GameActivities.Instance.chargeGiftList;

        if (chargeGiftList.Count >= 7)
            chargeneedChange = true;
        else
            chargeneedChange = false;

        int giftCount = chargeGiftList.Count;

        // Moves the panel back to y = 0 and zeroes the clip offset so the list starts at the top,
        // in step with the rows being reset to their base indexes below.
        this.gameObject.transform.localPosition = new Vector3(transform.localPosition.x, 0, 0);
        Vector4 clipRange = this.gameObject.GetComponent<UIPanel>().clipRange;
        clipRange.y = 0;
        this.gameObject.GetComponent<UIPanel>().clipRange = clipRange;

        for (int i = 0; i < mChargeList.Count; i++)
        {
            // Undoes earlier rotations: working slot i is again pool row i, and its index returns
            // to baseIndex.
            chargeList[i] = mChargeList[i];
            mChargeList[i].index = mChargeList[i].baseIndex;
            // Example with 4 gifts and 7 pool rows: rows 0 to 3 show gifts 0 to 3 and rows 4 to 6
            // are hidden.
            if (i <= giftCount - 1)
            {
                mChargeList[i].Init(chargeGiftList[i]);
                mChargeList[i].gameObject.SetActive(true);
            }
            else
            {
                mChargeList[i].gameObject.SetActive(false);
            }
        }
        // Makes the UITable lay the rows out again on its next update, keeping child order instead
        // of sorting.
        this.chargeTable.repositionNow = true;
        this.chargeTable.sorted = false;
    }

    public void CheckChargePos()
    {
        GameObject firstRow = chargeList[0].gameObject;
        GameObject lastRow = chargeList[6].gameObject;

        float firstOffset = firstRow.transform.position.y - triggerObj.transform.position.y;
        float lastOffset = lastRow.transform.position.y - triggerObj.transform.position.y;

        // The sum of the first and last rows' offsets from triggerObj. It stays near zero while
        // the rows straddle the trigger evenly, and its sign follows the direction the list has
        // moved.
        float drift = firstOffset + lastOffset;

        // Example: first row 300 above the trigger and last row 500 below gives drift -200, so the
        // bottom row moves up 756 units and becomes the top row.
        if (drift < -150f)
        {
            //重置

            if (!ChargeTopest())
            {
                chargeList[6].gameObject.transform.localPosition += new Vector3(0, 756, 0);
                GameUI_Ctrl_PaygiftChargeItem tmp = chargeList[6];
                chargeList.RemoveAt(6);
                chargeList.Insert(0, tmp);
                // Takes the entry seven positions earlier; nothing moves when the top row already
                // shows entry 0.
                tmp.index -= 7;
                tmp.Init(chargeGiftList[tmp.index]);
            }
        }
        else if (drift > 150)
        {
            if (!ChargeButest())
            {
                GameUI_Ctrl_PaygiftChargeItem tmp = chargeList[0];
                // Example with 10 gifts: a top row showing entry 2 moves down to show entry 9, but
                // a top row showing entry 3 stays, because 3 + 7 = 10 is past the end.
                if (tmp.index + 7 >= chargeGiftList.Count)
                {
                    return;
                }
                chargeList[0].gameObject.transform.localPosition -= new Vector3(0, 756, 0);
                chargeList.RemoveAt(0);
                chargeList.Add(tmp);

                tmp.index += 7;
                tmp.Init(chargeGiftList[tmp.index]);
            }
        }
    }
    public bool ChargeTopest()
    {
        if (chargeList[0].index == 0)
            return true;
        return false;
    }

    /// <summary>
    /// True when the bottom row already shows the last gift or a later index.
    /// </summary>
    public bool ChargeButest()
    {
        if (chargeList[6].index >= chargeGiftList.Count - 1)
            return true;
        return false;
    }


    public void ShowRank()
    {
        // Only requests the ranking; the view switches in ChargeGiftRankHandler once the data
        // arrives.
        GameActivities.Instance.GetChargeGiftRank();

    }

    void ChargeGiftRankHandler()
    {
        InitRankData();

        this.mMain.SetActive(false);
        this.mPointRank.SetActive(true);
        this.mCharge.SetActive(false);

        PlayerUIAnimation();
    }

    void InitRankData()
    {
        //跳过名字为空的数据
        chargeGiftRankList = new List<GameChargeGiftRank>();
        // Row indexes refer to this filtered list, not to the full list held by GameActivities.
        foreach (GameChargeGiftRank item in GameActivities.Instance.chargeGiftRankList)
        {
            if (!item.name.Equals(string.Empty))
                chargeGiftRankList.Add(item);
        }


        // Uses the same seven-entry threshold as the gift list; it gates CheckRankPos, which reads
        // rankList[6].
        if (chargeGiftRankList.Count >= 7)
            rankneedChange = true;
        else
            rankneedChange = false;

        int rankCount = chargeGiftRankList.Count;

        this.gameObject.transform.localPosition = new Vector3(transform.localPosition.x, 0, 0);
        Vector4 clipRange = this.gameObject.GetComponent<UIPanel>().clipRange;
        clipRange.y = 0;
        this.gameObject.GetComponent<UIPanel>().clipRange = clipRange;

        for (int i = 0; i < mRankList.Count; i++)
        {
            // Restores the pool order and base indexes, matching the scroll reset just above.
            rankList[i] = mRankList[i];
            mRankList[i].index = mRankList[i].baseIndex;
            if (i <= rankCount - 1)
            {
                mRankList[i].Init(chargeGiftRankList[i]);
                mRankList[i].gameObject.SetActive(true);
            }
            else
            {
                mRankList[i].gameObject.SetActive(false);
            }
        }
        this.rankTable.repositionNow = true;
        this.rankTable.sorted = false;
    }

    public void CheckRankPos()
    {
        GameObject firstRow = rankList[0].gameObject;
        GameObject lastRow = rankList[6].gameObject;

        float firstOffset = firstRow.transform.position.y - triggerObj.transform.position.y;
        float lastOffset = lastRow.transform.position.y - triggerObj.transform.position.y;

        float drift = firstOffset + lastOffset;

        // Rank rows are recycled the same way as gift rows but move by 609 units, and they read
        // from the filtered chargeGiftRankList.
        if (drift < -150f)
        {
            //重置

            if (!RankTopest())
            {
                rankList[6].gameObject.transform.localPosition += new Vector3(0, 609, 0);
                GameUI_Ctrl_PaygiftRankItem tmp = rankList[6];
                rankList.RemoveAt(6);
                rankList.Insert(0, tmp);
                tmp.index -= 7;
                tmp.Init(chargeGiftRankList[tmp.index]);
            }
        }
        else if (drift > 150)
        {
            if (!RankButest())
            {
                GameUI_Ctrl_PaygiftRankItem tmp = rankList[0];
                if (tmp.index + 7 >= chargeGiftRankList.Count)
                {
                    return;
                }
                rankList[0].gameObject.transform.localPosition -= new Vector3(0, 609, 0);
                rankList.RemoveAt(0);
                rankList.Add(tmp);

                tmp.index += 7;
                tmp.Init(chargeGiftRankList[tmp.index]);
            }
        }
    }
    public bool RankTopest()
    {
        if (rankList[0].index == 0)
            return true;
        return false;
    }

    public bool RankButest()
    {
        if (rankList[6].index >= chargeGiftRankList.Count - 1)
            return true;
        return false;
    }

    public void BuyGem()
    {
        // Opens the charge screen, then closes this panel and the activity container.
        Game_Con_Charge.Ins.InstanceUIObj();
        ClickClose();
    }

    public void ClickBuy(GameObject obj)
    {
        // The clicked object is a child of the gift row, so the row component is read from its
        // parent.
        GameUI_Ctrl_PaygiftChargeItem ctrl = obj.transform.parent.gameObject.GetComponent<GameUI_Ctrl_PaygiftChargeItem>();

        // Points and remaining exchanges are checked locally first; either shortfall shows a
        // message and sends no request.
        GameChargeGift gift = ctrl.giftItem;

        //判断领取条件
        if (gift.needPoint > GameActivities.Instance.nowPoint)
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, "Insufficient Points");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            return;
        }
        if (gift.leftCount <= 0)
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, "Insufficient exchange times");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            return;
        }

        GameActivities.Instance.ChargeGift(gift.id);
        // Shows the waiting screen; ChargeGiftCallBack closes it when the result arrives.
        GameUI_Neting.Ins.OpenUI(GameUIType.NONE);
    }

    void ChargeGiftCallBack(List<GetItemCtrl> list)
    {
        //打开物品获取面板
        Transform trans = this.transform;
        GameUI_Neting.Ins.CloseUI(GameUIType.NONE);
        GameUI_MainManager.uiManager.OpenGetItem(list, trans);
        // Rebuilds the gift rows from GameActivities.Instance.chargeGiftList, which also scrolls
        // the list back to the top.
        InitChargeData();
    }

    void ClickReward()
    {
        exRewardItemManager.SetActive(true);
    }

    void Update()
    {
        // Both checks run every frame once their list has seven or more entries, whichever view is
        // showing.
        if (chargeneedChange)
        {
            this.CheckChargePos();
        }
        if (rankneedChange)
        {
            this.CheckRankPos();
        }
    }
}
