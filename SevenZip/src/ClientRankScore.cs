/*
 * Loads two ranking tables from the asset bundle: score and efficiency ratios keyed by string into
 * rankScores, and a list of exchange entries into rankExchangeDatas. Init calls base.Init,
 * registers the singleton and sets both keys. LoadConfig checks each text with GameTools.MD5Right
 * before deserializing it, and a rejected first table stops the load before the exchange list is
 * read.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClientRankScore : ClientDataBase
{
    private static ClientRankScore instance;
    private string configKey;
    private string exchangeKey;
    private ClientRankScore() { }
    public static ClientRankScore Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ClientRankScore();
            }
            return instance;
        }
    }

    public override void Init()
    {
        base.Init();
        InitData.Instance.clientDataList.Add(this);
        configKey = "ladder_score_md5";
        exchangeKey = "rank_exchange_score_md5";
    }

    public override void LoadConfig()
    {
        TextAsset textAsset = (TextAsset)InitData.Instance.bundle.Load(configKey);
        // On failure the field keeps its previous value, InitCallBack is called, and the method
        // returns.
        if (!GameTools.MD5Right(configKey, textAsset.text))
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            InitCallBack();
            return;
        }
        rankScores = JsonUtil.DeserializeObject<Dictionary<string, RankRatioCtrl>>(textAsset.text);

        textAsset = (TextAsset)InitData.Instance.bundle.Load(exchangeKey);
        if (!GameTools.MD5Right(exchangeKey, textAsset.text))
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            InitCallBack();
            return;
        }
        rankExchangeDatas = JsonUtil.DeserializeObject<List<RankExchangeCtrl>>(textAsset.text);
    }

    public Dictionary<string, RankRatioCtrl> rankScores;
    public List<RankExchangeCtrl> rankExchangeDatas;
}

public class RankRatioCtrl
{
    public float efficiency;
    public float score;
}

public class RankExchangeCtrl
{
    public string dropId;
    public int level;
    public int purchase;
    public int score;
}
