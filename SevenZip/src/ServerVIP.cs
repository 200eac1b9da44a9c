/*
 * Tracks first-payment state and handles the replies to gem charges and to the first-payment
 * award. firstPayState holds a FirstPayState value as an int, which SetFirstPay and SetGetAward
 * move to NOGETAWARD and HAVEGETAWARD. The charge reply carries the new gem total. The award
 * reply's drops are applied, shown and marked claimed before listeners are told.
 */
using System.Collections.Generic;
using UnityEngine;

public class ServerVIP
{
    public delegate void ServerChargeOkCallBack();
    public event ServerChargeOkCallBack serverChargeOkCallBack;

    public delegate void GetFirstPayAwardCallBack();
    public event GetFirstPayAwardCallBack getFirstPayAwardCallBack;

    private static ServerVIP instance;
    public static ServerVIP Ins
    {
        get
        {
            if (instance == null)
            {
                instance = new ServerVIP();
            }
            return instance;
        }
    }

    private ServerVIP()
    {
    }
    /// <summary>
    /// Stored as an int and cast back by GetFirstPayState; an out-of-range int still casts without
    /// error.
    /// </summary>
    public int firstPayState;
    public FirstPayState GetFirstPayState
    {
        get { return (FirstPayState)firstPayState; }
    }
    public void SetFirstPay()
    {
        firstPayState = (int)FirstPayState.NOGETAWARD;
    }
    public void SetGetAward()
    {
        firstPayState = (int)FirstPayState.HAVEGETAWARD;
    }

    /// <summary>
    /// 钻石充值.
    /// </summary>
    /// <param name="gemsCount">Gems count.</param>
    public void Charge(int gemsCount)
    {
        ServerHelper.Instance.Charge(gemsCount, ChargeOkCallBack);
    }

    public void ChargeOkCallBack(Response res)
    {
        // res.value is parsed as the new gem total, and the current gold is passed back unchanged
        // so only gems change.
        ServerPlayer.Instance.UpdatePlayer(int.Parse(res.value), ServerPlayer.Instance.data.gold);
        if (serverChargeOkCallBack != null)
        {
            serverChargeOkCallBack();
        }
    }

    public void GetFirstPayAward()
    {
        ServerHelper.Instance.GetFirstPayAward(FirstDayAwardHandler);
    }

    public void FirstDayAwardHandler(Response res)
    {
        Debug.Log("首充奖励:" + res.value);
        List<DropCtrl> tempDropCtrl = JsonUtil.DeserializeObject<List<DropCtrl>>(res.value);
        List<GameDropCtrl> ctrls = ServerDrops.Instance.CheckDrop(tempDropCtrl);
        GameDrop.Instance.CheckDrop(ctrls);
        GameTools.ShowDrops(ctrls, GameUI_FirstPay.Ins.transform);
        // The player info UI and the local state are updated before the event is raised.
        GameUI_Ctrl_PlayerInfo.Ins.SetFirstPayState(FirstPayState.HAVEGETAWARD);
        SetGetAward();
        if (getFirstPayAwardCallBack != null)
        {
            getFirstPayAwardCallBack();
        }
    }
}
