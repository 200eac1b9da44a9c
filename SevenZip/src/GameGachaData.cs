/*
 * Client-side gacha state and checks. GameGachaCtrl holds one draw type's count, free allowance
 * and cooldown, and counts the cooldown down through GameTimer ticks. The GameGacha singleton
 * builds one controller per pet type from ServerGacha during InitGameData, which must follow Init
 * because Init creates datas. Before asking ServerGacha to draw, it checks gem cost. It opens the
 * charge dialog when the player cannot pay. Server success callbacks update counts and cooldowns,
 * pass drops to GameDrop, and raise client events carrying the drawn ids.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameGachaCtrl
{
    public GachaType type;

    public int freeCount;
    public int count;
    public int leftTime;

    /// <summary>
    /// type must be set before this call. Types other than the three pet types leave freeCount
    /// unchanged. The cooldown timer starts only when leftTime is positive.
    /// </summary>
    public void Init()
    {
        switch(type)
        {
            case GachaType.NORMAL:
                freeCount = ClientBaseConfig.Instance.data.garcha_10_times;
                break;
            case GachaType.GOOD:
                freeCount = ClientBaseConfig.Instance.data.garcha_100_times;
                break;
            case GachaType.GREAT:
                freeCount = ClientBaseConfig.Instance.data.garcha_10000_times;
                break;
        }
        if (leftTime > 0)
        {
            StartCheckTimer();
        }
    }

    /// <summary>
    /// True while fewer draws than the free allowance have been used. For example, with freeCount
    /// 3, count 2 gives true and count 3 gives false. With freeCount 0 it is always false.
    /// </summary>
    public bool CanFree
    {
        get
        {
            if (count < freeCount)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Gold price from config for the pet types. Any other type yields 0.
    /// </summary>
    public int Money
    {
        get
        {
            switch (type)
            {
                case GachaType.NORMAL:
                    return ClientBaseConfig.Instance.data.garcha_10_price.gold;
                case GachaType.GOOD:
                    return ClientBaseConfig.Instance.data.garcha_100_price.gold;
                case GachaType.GREAT:
                    return ClientBaseConfig.Instance.data.garcha_10000_price.gold;
            }
            return 0;
        }
    }

    public int Gem
    {
        get
        {
            switch (type)
            {
                case GachaType.NORMAL:
                    return ClientBaseConfig.Instance.data.garcha_10_price.gem;
                case GachaType.GOOD:
                    return ClientBaseConfig.Instance.data.garcha_100_price.gem;
                case GachaType.GREAT:
                    return ClientBaseConfig.Instance.data.garcha_10000_price.gem;
            }
            return 0;
        }
    }

    /// <summary>
    /// Each call adds one more subscription, so TimeRun runs once per subscription on every tick.
    /// </summary>
    public void StartCheckTimer()
    {
        GameTimer.Instance.timerRunCallBack += TimeRun;
    }

    public void EndCheckTimer()
    {
        GameTimer.Instance.timerRunCallBack -= TimeRun;
    }

    /// <summary>
    /// Subtracts the elapsed amount passed by the timer. Once it reaches zero or less, it
    /// unsubscribes and clamps to 0. For example, 5 minus 3 leaves 2, and a second tick of 3 gives
    /// -1, which stops the timer and sets 0.
    /// </summary>
    void TimeRun(int _time)
    {
        leftTime -= _time;
        if (leftTime <= 0)
        {
            EndCheckTimer();
            leftTime = 0;
        }
    }

    /// <summary>
    /// Returns "0" only when leftTime is exactly 0. Otherwise it returns the remaining time
    /// formatted by GameTools.IntToString.
    /// </summary>
    public string CoolDown
    {
        get
        {
            if (leftTime == 0)
            {
                return "0";
            }
            else
            {
                return "Free After "+ GameTools.IntToString(leftTime);
            }
        }
    }
}

#region GameGachaData

/// <summary>
/// 提供GameGacha所有接口,Client用
/// </summary>
public class GameGacha : GameBase
{

    private static GameGacha instance;

    public Dictionary<GachaType, GameGachaCtrl> datas;

    public int leftSkillGachaCount;

    /// <summary>
    /// A private constructor, so the only instance is the one Instance creates.
    /// </summary>
    private GameGacha()
    {
    }


    public static GameGacha Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameGacha();
            }
            return instance;
        }
    }

    /// <summary>
    /// Recreates datas on every Init, so InitGameData must run after this. Attaches server
    /// callbacks and copies the server's remaining skill-draw count.
    /// </summary>
    public override void Init()
    {
        base.Init();
        datas = new Dictionary<GachaType, GameGachaCtrl>();
        InitCallBack();

        leftSkillGachaCount = ServerGacha.Instance.leftSkillGachaCount;
    }

    /// <summary>
    /// Reads the first three entries of petGachaDatas, indices 0 to 2, and keys each by its
    /// converted type. Dictionary.Add throws if two entries share a type.
    /// </summary>
    public override void InitGameData()
    {
        for (int i = 0 ; i < 3;i++ )
        {
            ServerCDCtrl serverCtrl = ServerGacha.Instance.petGachaDatas[i];
            GameGachaCtrl ctrl = new GameGachaCtrl();
            GachaType _type = (GachaType)serverCtrl.type;
            ctrl.type = _type;
            ctrl.count = serverCtrl.count;
            ctrl.leftTime = serverCtrl.cd;
            datas.Add(_type, ctrl);
        }

        LoginCtrl.nowProgress = "初始化抽奖...";
    }

    /// <summary>
    /// Handlers are attached only on first login, so later Init calls do not add duplicate
    /// subscriptions.
    /// </summary>
    public void InitCallBack()
    {
        if (!InitData.Instance.firstLogin)
        {
            return;
        }

        ServerGacha.Instance.serverPetGachaOkCallBack += GachaPetOkCallBack;
        ServerGacha.Instance.serverPetTenGachaOkCallBack += GachaPetTenOkCallBack;
        ServerGacha.Instance.serverGachaSkillOkCallBack += Instance_serverGachaSkillOkCallBack;
        ServerGacha.Instance.serverGachaSkillTenOkCallBack += Instance_serverGachaSkillTenOkCallBack;
    }


    #region Gacha

    public delegate void GameGachaOKCallBack(GachaType _type, string id);
    public event GameGachaOKCallBack gameGachaOKCallBack;
    /// <summary>
    /// Sends the draw request only when IfCanGacha passes. Otherwise it opens the charge dialog
    /// with argument 0.
    /// </summary>
    public void Gacha(GachaType type)
    {
        if (IfCanGacha(type))
        {
            ServerGacha.Instance.GachaPet(type);
        }
        else
        {
            GameUI_Mall.instance.ShowChargeDialog(0);
        }
    }

    /// <summary>
    /// Overwrites the stored count and cooldown with the server's values. The card id is the insId
    /// of the last CARD drop in the feed, so later cards replace earlier ones. It stays null when
    /// there is no card. The id is only looked up when a listener exists.
    /// </summary>
    void GachaPetOkCallBack(GachaType type, GachaFeedBack feed)
    {
        datas[type].count = feed.count;

        datas[type].leftTime = feed.seconds;

        List<GameDropCtrl> drops = ServerDrops.Instance.CheckDrop(feed.drop);
        GameDrop.Instance.CheckDrop(drops);
        if(gameGachaOKCallBack!=null)
        {
            string id = null;
            foreach(DropCtrl item in feed.drop)
            {
                if(item.type==(int)DropType.CARD)
                {
                    id = item.insId;
                }
            }
            gameGachaOKCallBack(type, id);
        }
    }

    public delegate void GameGachaTenOkCallBack(List<string> ids);
    public event GameGachaTenOkCallBack gameGachaTenOkCallBack;
    /// <summary>
    /// Drops are applied before listeners run. ids holds every CARD insId in feed order and may be
    /// empty.
    /// </summary>
    public void GachaPetTenOkCallBack(GachaTenFeedBack feed)
    {
        List<GameDropCtrl> drops = ServerDrops.Instance.CheckDrop(feed.drop);
        GameDrop.Instance.CheckDrop(drops);
        List<string> ids = new List<string>();
        foreach(DropCtrl item in feed.drop)
        {
            if(item.type==(int)DropType.CARD)
            {
                ids.Add(item.insId);
            }
        }
        if(gameGachaTenOkCallBack!=null)
        {
            gameGachaTenOkCallBack(ids);
        }
    }

   
    #endregion

    #region GachaSkill


    public delegate void GameGachaSkillOnceOkCallBack(List<string> ids);
    public event GameGachaSkillOnceOkCallBack gameGachaSkillOnceOkCallBack;

    /// <summary>
    /// The draw proceeds when the player can pay for SKILLONE, or when wasSettingNormalSkill is
    /// false, whatever the gem balance. Otherwise it opens the charge dialog with argument 1. type
    /// is passed to the server unchanged.
    /// </summary>
    public void GachaSkill(int type)
    {
        if (IfCanGacha(GachaType.SKILLONE)|| !ServerGacha.Instance.wasSettingNormalSkill)
        {
            ServerGacha.Instance.GachaSkill(type);
        }
        else
        {
            GameUI_Mall.instance.ShowChargeDialog(1);
        }


    }

    /// <summary>
    /// Refreshes leftSkillGachaCount before notifying. The single id is wrapped in a list so
    /// listeners get the same shape as the ten-draw event.
    /// </summary>
    void Instance_serverGachaSkillOkCallBack(string skillId)
    {
        leftSkillGachaCount = ServerGacha.Instance.leftSkillGachaCount;

        if (gameGachaSkillOnceOkCallBack != null)
        {
            List<string> ids = new List<string>();
            ids.Add(skillId);
            gameGachaSkillOnceOkCallBack( ids);
        }
    }

    /// <summary>
    /// Only the gem check gates this request. There is no skill-setting exception here.
    /// </summary>
    public void GachaSkillTenTimes()
    {
        if (IfCanGacha(GachaType.SKILLTEN))
        {
            ServerGacha.Instance.GachaSkillTenTimes();
        }
        else
        {
            GameUI_Mall.instance.ShowChargeDialog(1);
        }
    }

    public delegate void GameGachaSkillTenOkCallBack(List<string> ids);
    public event GameGachaSkillTenOkCallBack gameGachaSkillTenOkCallBack;
    void Instance_serverGachaSkillTenOkCallBack(List<string> ids)
    {
        if (gameGachaSkillTenOkCallBack != null)
        {
            gameGachaSkillTenOkCallBack(ids);
        }
    }
    #endregion

    #region CheckCanGacha
    /// <summary>
    /// True when gems are not needed, otherwise when the balance covers the price. For example, a
    /// non-free GREAT with 150 gems against a price of 199 gives false.
    /// </summary>
    public bool IfCanGacha(GachaType type)
    {
        if (IfNeedGemsToGacha(type))
        {
            if (IfHasEnoughGems(type))
            {
                return true;
            }
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Uses &gt;=, so an exact balance passes: 180 gems for SKILLONE returns true.
    /// </summary>
    public bool IfHasEnoughGems(GachaType type)
    {
        int price = GetGachaPrice(type);
        if (GamePlayer.Instance.data.gem >= price)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Fixed per-type prices. A type not listed gets 0, so any non-negative gem balance is enough
    /// for it.
    /// </summary>
    public int GetGachaPrice(GachaType type)
    {
        int price = 0;
        switch (type)
        {
            case GachaType.NORMAL:
                price = 10;
                break;
            case GachaType.GOOD:
                price = 100;
                break;
            case GachaType.GREAT:
                price = 199;
                break;
            case GachaType.TEN:
                price = 1988;
                break;
            case GachaType.SKILLONE:
                price = 180;
                break;
            case GachaType.SKILLTEN:
                price = 1710;
                break;
        }
        return price;
    }

    /// <summary>
    /// Only the three pet types consult the config state, and the free state means no gems are
    /// needed. Every other type, including TEN and both skill types, needs gems.
    /// </summary>
    public bool IfNeedGemsToGacha(GachaType type)
    {
        switch (type)
        {
            case GachaType.NORMAL:
            case GachaType.GOOD:
            case GachaType.GREAT:
                PetGachaState state = ClientBaseConfig.Instance.GetGachaState(type);
                switch (state)
                {
                    case PetGachaState.Free:
                        return false;
                }
                return true;
            default:
                return true;
        }
    }
    #endregion 

}
#endregion
