/*
 * Holds the client-side copy of the lucky cat state as a lazily created singleton: beckon counts
 * and their caps, cooldown seconds, bless lists and counters, and the MiaoMiao count.
 * InitServerData and InitMiaoMiaoData seed these fields from login data. Each action method sends
 * one request through ServerHelper and passes a private handler. When the reply arrives, the
 * handler updates these fields and the player's gold and gem, then raises its event so listeners
 * read state that is already updated. The beckon handlers also recompute wasRouletteCd from
 * beckonCDTime and the remaining free beckons.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ServerLuckyCat  {

    private static ServerLuckyCat instance;

    private ServerLuckyCat() { }
    /// <summary>
    /// Created on first access with no setup, so the list fields stay null until InitServerData or
    /// other code assigns them.
    /// </summary>
    public static ServerLuckyCat Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ServerLuckyCat();
            }


            return instance;
        }
    }

    /// <summary>
    /// Free beckons used so far; the cooldown check below counts maxNowBeckonCount minus this as
    /// the beckons still left.
    /// </summary>
    public int nowBeckonCount;

    public int maxNowBeckonCount;

    /// <summary>
    /// Paid beckons used so far, capped by maxCostBeckonCount.
    /// </summary>
    public int costBeckonCount;

    public int maxCostBeckonCount;

    public int hasMiaoMiaoCount;

    public List<CatBless> blessList;

    public delegate void ServerLuckyCatBeckonOKCallBack(ServerCatBeckonCtrl beckonCtrl);

    public event ServerLuckyCatBeckonOKCallBack serverLuckyCatBeckonOKCallBack;

    public delegate void ServerLuckyCatTenBeckonOKCallBack(List<ServerCatBeckonCtrl> beckons);

    public event ServerLuckyCatTenBeckonOKCallBack serverLuckyCatTenBeckonOKCallBack;

    public delegate void ServerLuckyCatResetCDCallBack();

    public event ServerLuckyCatResetCDCallBack serverLuckyCatResetCDCallBack;

    public delegate void ServerLuckyCatBlessCallBack(CatBless bless);

    public event ServerLuckyCatBlessCallBack serverLuckyCatBlessCallBack;

    /// <summary>
    /// Set to true by a dosettingroulette reply; nothing in this class clears it.
    /// </summary>
    public bool settingRoulette;

    /// <summary>
    /// True when the cooldown is at or above luckycat_cooldown_max, or when it has run out and no
    /// free beckons remain.
    /// </summary>
    public bool wasRouletteCd;

    public int queryRepeateCount;

    /// <summary>
    /// Seconds of cooldown left, taken from leftSecond in beckon replies and set to 0 after a paid
    /// reset.
    /// </summary>
    public int beckonCDTime;

    public int blessCount;

    public int getBlessCount;

    public int agreeBlessCount;


    public List<BlessInfo> blessInfo;

    /// <summary>
    /// Friend role ids that InitData flags with needRequest.
    /// </summary>
    public List<int> waitRequestBlessInfo;

    /// <summary>
    /// Friend role ids that InitData moves to the AskWait bless state.
    /// </summary>
    public List<int> haveAskList;

    public delegate void MiaoMiaoOnceCallBack();
    public event MiaoMiaoOnceCallBack miaoMiaoOnceCallBack;

    public delegate void MiaoMiaoMulCallBack();
    public event MiaoMiaoMulCallBack miaoMiaoMulCallBack;

    /// <summary>
    /// Copies counts and lists from the login bean and keeps its list references, then derives the
    /// two caps from config and the VIP table.
    /// </summary>
    public void InitServerData(LuckyCatBean luckyCat,bool wasRouletteCd)
    {
        this.nowBeckonCount = luckyCat.beckonCount;
        this.costBeckonCount = luckyCat.costCount;
        this.beckonCDTime = luckyCat.beckonCDTime;
        this.blessCount = luckyCat.blessCount;
        this.getBlessCount = luckyCat.getBlessCount;
        this.agreeBlessCount = luckyCat.agreeBlessCount;

        blessList = luckyCat.blessList;

        blessInfo = luckyCat.blessInfo;

        this.wasRouletteCd = wasRouletteCd;
        this.maxNowBeckonCount = ClientBaseConfig.Instance.data.luckycat_beckon_count_base;
        // The VIP table row at index 2 is indexed by the player's VIP level and parsed as an int;
        // for example, an entry of "3" gives a paid cap of 15.
        this.maxCostBeckonCount = int.Parse(ClientVipData.Instance.datas[2].vipList[ServerPlayer.Instance.data.vipLevel]) + 12;
    }

    public void InitMiaoMiaoData(int hasMiaoMiaoCount)
    {
        this.hasMiaoMiaoCount = hasMiaoMiaoCount;
    }

    /// <summary>
    /// Both lists must be assigned first, and each id is looked up in ServerFriend's dic_Friends.
    /// </summary>
    public void InitData()
    {
        for (int i = 0; i < this.waitRequestBlessInfo.Count; i++)
        {
            ServerFriend.Instance.dic_Friends[waitRequestBlessInfo[i]].needRequest = true;
        }
        for (int i = 0; i < this.haveAskList.Count; i++)
        {
            ServerFriend.Instance.dic_Friends[haveAskList[i]].state = BlessStateType.AskWait;
        }
    }

    public void ServerCatBeckon(int gemsCount)
    {
        ServerHelper.Instance.CatBeckonOne(gemsCount, ServerCatBeckonHandler);
    }

    /// <summary>
    /// args[0] selects how res.value is read: as a JSON feedback for "normalbeckon", or as a plain
    /// gold number for "dosettingroulette". With any other value, beckonStruct stays null and
    /// listeners receive null.
    /// </summary>
    void ServerCatBeckonHandler(Response res)
    {
        string beckonTypeStr = res.args[0].ToString();
        ServerCatBeckonCtrl beckonStruct = null;
        if (beckonTypeStr.Equals("normalbeckon"))
        {
            ServerCatBeckonFeedBack feedback = JsonUtil.DeserializeObject<ServerCatBeckonFeedBack>(res.value);
            beckonStruct = feedback.beckon;

            int getGold = feedback.beckon.gold;
            int getGem = feedback.beckon.gem;

            ServerPlayer.Instance.data.gold += getGold;
            ServerPlayer.Instance.data.gem += getGem;
            this.nowBeckonCount = feedback.nowBeckonCount;
            this.maxNowBeckonCount = feedback.maxNowBeckonCount;
            this.costBeckonCount = feedback.costBeckonCount;
            this.maxCostBeckonCount = feedback.maxCostBeckonCount;
            this.beckonCDTime = feedback.leftSecond;
            this.queryRepeateCount = feedback.queryRepeatCount;

            // Pads the returned bless list up to three entries; for example, a reply with one
            // bless gives cha = 2, so two random ids are appended.
            int cha = 3 - feedback.beckon.blessList.Count;
            if (cha > 0)
            {
                List<string> hasBlessList = new List<string>();
                // Collects the ids of held blesses whose extend parses above zero; every extend
                // must parse as an int.
                foreach (var bless in this.blessList)
                {
                    if (int.Parse(bless.extend) > 0)
                    {
                        hasBlessList.Add(bless.id);
                    }
                }

                List<string> notHaveBlessId = new List<string>();
                for (int i = 1; i < 9; i++)
                {
                    string blessId = "xzzf0" + i;
                    // A candidate id is dropped only when a held bless id equals the bare number
                    // i. For example, a held id "3" removes "xzzf03" and leaves 7 candidates.
                    if (!hasBlessList.Contains(i.ToString()))
                    {
                        notHaveBlessId.Add(blessId);
                    }
                }

                // The picked index is not removed, so the same id can be added more than once. If
                // there are no candidates, nothing is added.
                for (int i = 0; i < cha && notHaveBlessId.Count > 0; i++)
                {
                    int value = UnityEngine.Random.Range(0, notHaveBlessId.Count);
                    feedback.beckon.blessList.Add(notHaveBlessId[value]);
                }
            }

        }
        else if (beckonTypeStr.Equals("dosettingroulette"))
        {
            // Roulette result: the gold is credited, both beckon counts return to 0, the caps are
            // recomputed as in InitServerData, and the listener gets three "xzzf08" blesses.
            beckonStruct = new ServerCatBeckonCtrl();
            int gold = int.Parse(res.value);
            ServerPlayer.Instance.data.gold += gold;
            ServerPlayer.Instance.data.gem = ServerPlayer.Instance.data.gem;
            beckonStruct.gold = gold;
            beckonStruct.gem = 0;
            this.nowBeckonCount = 0;
            this.costBeckonCount = 0;
            this.maxNowBeckonCount = ClientBaseConfig.Instance.data.luckycat_beckon_count_base;
            this.maxCostBeckonCount = int.Parse(ClientVipData.Instance.datas[2].vipList[ServerPlayer.Instance.data.vipLevel]) + 12;
            this.queryRepeateCount = 1;
            List<string> listss = new List<string>();
            for (int i = 0; i < 3; i++)
            {
                listss.Add("xzzf08");
            }
            beckonStruct.blessList = listss;
            settingRoulette = true;
        }

        // Cooldown rule against luckycat_cooldown_max (M): seconds at or above M set the flag.
        // Seconds between 0 and M leave it unchanged. Zero or below clears it only while free
        // beckons remain. For example, with max 10 and now 10, the flag becomes true.
        if (this.beckonCDTime >= ClientBaseConfig.Instance.data.luckycat_cooldown_max)
        {
            wasRouletteCd = true;
        }
        else if (this.beckonCDTime < ClientBaseConfig.Instance.data.luckycat_cooldown_max && this.beckonCDTime > 0)
        {

        }
        else
        {
            // The roulette branch resets nowBeckonCount to 0 and does not touch beckonCDTime, so
            // it lands here with free beckons available whenever the cooldown is 0 or below.
            if (this.maxNowBeckonCount - this.nowBeckonCount > 0)
            {
                wasRouletteCd = false;
            }
            else
            {
                wasRouletteCd = true;
            }
        }

        if (serverLuckyCatBeckonOKCallBack != null)
        {
            serverLuckyCatBeckonOKCallBack(beckonStruct);
        }
    }

    public void ServerCatTenBeckon()
    {
        ServerHelper.Instance.CatBeckonMany(ServerCatTenBeckonHandler);
    }
    /// <summary>
    /// The counts and cooldown come from the nested beckonFeedBackStruct, and only its single
    /// beckon's gem and gold are credited. Listeners receive the separate beckonBlessList.
    /// </summary>
    void ServerCatTenBeckonHandler(Response res)
    {
        ServerCatTenBeckonFeedBack feedback = JsonUtil.DeserializeObject<ServerCatTenBeckonFeedBack>(res.value);
        this.nowBeckonCount = feedback.beckonFeedBackStruct.nowBeckonCount;
        this.maxNowBeckonCount = feedback.beckonFeedBackStruct.maxNowBeckonCount;
        this.costBeckonCount = feedback.beckonFeedBackStruct.costBeckonCount;
        this.maxCostBeckonCount = feedback.beckonFeedBackStruct.maxCostBeckonCount;
        this.beckonCDTime = feedback.beckonFeedBackStruct.leftSecond;
        this.queryRepeateCount = feedback.beckonFeedBackStruct.queryRepeatCount;

        ServerPlayer.Instance.data.gem += feedback.beckonFeedBackStruct.beckon.gem;
        ServerPlayer.Instance.data.gold += feedback.beckonFeedBackStruct.beckon.gold;

        if (serverLuckyCatTenBeckonOKCallBack != null)
        {
            serverLuckyCatTenBeckonOKCallBack(feedback.beckonBlessList);
        }
    }

    public void ServerResetCoolDown()
    {
        ServerHelper.Instance.CleanBeckonCD(ServerResetCoolDownHandler);

    }

    /// <summary>
    /// res.value is parsed as an int and passed as the gem argument with gold unchanged;
    /// beckonCDTime is zeroed before listeners run.
    /// </summary>
    void ServerResetCoolDownHandler(Response res)
    {
        int gem = int.Parse(res.value);
        ServerPlayer.Instance.UpdatePlayer(gem, ServerPlayer.Instance.data.gold);

        beckonCDTime = 0;
        if (serverLuckyCatResetCDCallBack != null)
        {
            serverLuckyCatResetCDCallBack();
        }
    }

    public void SendRequest(int roleId)
    {
        ServerHelper.Instance.AskForBless(roleId, SendRequestHandler);
    }
    void SendRequestHandler(Response res)
    {

    }

    public void RequestOK(int id)
    {
        ServerHelper.Instance.AgreeBless(id, RequestOKHandler);
    }

    void RequestOKHandler(Response res)
    {
    }
    public void ReadBlessMessage(int roleId)
    {
        ServerHelper.Instance.ReadBlessMessage(roleId, ReadBlessMessageHandler);
    }
    void ReadBlessMessageHandler(Response res)
    {

    }
    public void RequestDegree(int id)
    {
        ServerHelper.Instance.DegreeBless(id, RequestDegreeHandler);
    }
    void RequestDegreeHandler(Response res)
    {
    }

    public void LightTurnTable()
    {
        ServerHelper.Instance.LightTurnTable(LightTurnTableHandler);
    }
    /// <summary>
    /// Finds the held bless whose id, parsed as an int, equals the returned id, and writes the new
    /// extend into that shared object. It then applies the gems, increments blessCount and hands
    /// the same object to listeners.
    /// </summary>
    void LightTurnTableHandler(Response res)
    {
        TurnTableCtrl feedback = JsonUtil.DeserializeObject<TurnTableCtrl>(res.value);
        CatBless bless = null;
        foreach (var blessData in blessList)
        {
            if (int.Parse(blessData.id) == feedback.id)
            {
                bless = blessData;
                break;
            }
        }
        bless.extend = feedback.extend.ToString();

        ServerPlayer.Instance.UpdatePlayer(feedback.gems, ServerPlayer.Instance.data.gold);

        this.blessCount++;

        if (serverLuckyCatBlessCallBack != null)
        {
            serverLuckyCatBlessCallBack(bless);
        }
    }

    public void MiaoMiaoZhaoCaiOnce()
    {
        ServerHelper.Instance.MiaoMiaoOnce(MiaoMiaoOnceOkHandler);
    }

    /// <summary>
    /// The reply's count replaces hasMiaoMiaoCount, and gem and gold go to UpdatePlayer before the
    /// event fires.
    /// </summary>
    public void MiaoMiaoOnceOkHandler(Response res)
    {
        Debug.Log("单次喵喵招财回复:" + res.value);
        MiaoMiaoOnceCtrl feedback = JsonUtil.DeserializeObject<MiaoMiaoOnceCtrl>(res.value);

        ServerPlayer.Instance.UpdatePlayer(feedback.gem, feedback.gold);

        this.hasMiaoMiaoCount = feedback.count;

        if (miaoMiaoOnceCallBack != null)
        {
            miaoMiaoOnceCallBack();
        }
    }

    public void MiaoMiaoZhaoCaiMul()
    {
        ServerHelper.Instance.MiaoMiaoMul(MiaoMiaoMulOkHandler);

    }
    /// <summary>
    /// Uses the same reply shape as the single call, and count again replaces the stored MiaoMiao
    /// count.
    /// </summary>
    public void MiaoMiaoMulOkHandler(Response res)
    {
        Debug.Log("一键招财回复:" + res.value);
        MiaoMiaoOnceCtrl feedback = JsonUtil.DeserializeObject<MiaoMiaoOnceCtrl>(res.value);

        ServerPlayer.Instance.UpdatePlayer(feedback.gem, feedback.gold);

        int getItemCount = feedback.count - hasMiaoMiaoCount;

        this.hasMiaoMiaoCount = feedback.count;

        if (miaoMiaoMulCallBack != null)
        {
            miaoMiaoMulCallBack();
        }
    }

}
