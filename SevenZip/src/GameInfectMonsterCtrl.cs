/*
 * Client view of one infection monster, built from one of three sources: a server data row, the
 * local player's own trigger, or a heartbeat notice. It tracks HP, the flee deadline, and whether
 * the local player attacked, claimed the reward or shared the monster. GetCompareName folds those
 * states into a string key for ordering entries. The server-data Init reads GameInfect's
 * already-awarded set, so that set must be filled first.
 */
using System;

public class GameInfectMonsterCtrl
{
    public string messageId;

    public string monsterId;

    public int monsterMaxHp;

    public int monsterLeftHp;

    public string triggerPlayerName;

    public string monsterName;

    public int quality;

    public int monsterLevel;

    /// <summary>
    /// Deadline after which leftTime is negative and the monster counts as fled.
    /// </summary>
    public DateTime fleeTime;

    private bool isFlee;

    private bool getReward;

    private bool selfAttack;

    private bool isInvite;

    public TimeSpan leftTime
    {
        get
        {
            return fleeTime.Subtract(GameActivities.Instance.nowTime);
        }
    }

    /// <summary>
    /// Once true, the result is cached and stays true; later reads do not recheck the clock.
    /// </summary>
    public bool monsterFlee
    {
        get
        {
            if (isFlee)
            {
                return isFlee;
            }
            if (leftTime.TotalSeconds <= 0.0)
            {
                isFlee = true;
            }
            else
            {
                isFlee = false;
            }
            return isFlee;
        }
    }

    public bool isGetReward
    {
        get
        {
            return getReward;
        }
        set
        {
            getReward = value;
        }
    }

    public bool SelfAttack
    {
        get
        {
            return selfAttack;
        }
        set
        {
            selfAttack = value;
        }
    }

    public bool isDie
    {
        get
        {
            return monsterLeftHp <= 0;
        }
    }

    /// <summary>
    /// Prefix by state: dead and attacked by the player gives 5 if unclaimed and 3 if claimed; dead
    /// otherwise gives 1; alive gives 4, or 2 once fled. For example, messageId "abc", dead,
    /// attacked and unclaimed gives "5abc".
    /// </summary>
    public string GetCompareName
    {
        get
        {
            string statePrefix = string.Empty;
            if (isDie)
            {
                statePrefix = "1";
                if (SelfAttack)
                {
                    statePrefix = ((!isGetReward) ? "5" : "3");
                }
            }
            else
            {
                statePrefix = "4";
                if (monsterFlee)
                {
                    statePrefix = "2";
                }
            }
            return statePrefix + messageId;
        }
    }

    public bool Invite
    {
        get
        {
            return isInvite;
        }
    }

    public void Init(ServerInfectData data)
    {
        ClientMonsterCtrl clientMonsterCtrl = ClientMonsterData.Instance.GetClientMonsterCtrl(data.monsterId);
        messageId = data.messageId;
        monsterId = data.monsterId;
        monsterMaxHp = data.monsterTotalHp;
        monsterLeftHp = data.monsterLeftHp;
        triggerPlayerName = data.triggerPlayerName;
        quality = data.quality;
        monsterLevel = clientMonsterCtrl.level;
        monsterName = clientMonsterCtrl.name;
        // The server timestamp is used directly as the flee deadline.
        fleeTime = PELTERIA_Helper.JavaTimeConvertDateTime(data.createTimestamp);
        if (leftTime.TotalSeconds <= 0.0)
        {
            isFlee = true;
        }
        else
        {
            isFlee = false;
        }
        getReward = GameInfect.Instance.JudgeInfectMessageReward(messageId);
        // Visitor ids are compared with the player id as strings, so selfAttack is true when the
        // local player is among them.
        foreach (int item in data.visiter)
        {
            if (item.ToString() == GamePlayer.Instance.data.playerId)
            {
                selfAttack = true;
                break;
            }
        }
        // More than one notify entry marks the monster as shared.
        if (data.notifies.Count > 1)
        {
            isInvite = true;
        }
    }

    /// <summary>
    /// The local player's own trigger: full HP from config, the trigger name is the local player,
    /// and the flee deadline is now plus the escape seconds for the monster's quality.
    /// </summary>
    public void Init(ServerInfectTrigger trigger)
    {
        ClientMonsterCtrl clientMonsterCtrl = ClientMonsterData.Instance.GetClientMonsterCtrl(trigger.monsterId);
        messageId = trigger.messageId;
        monsterId = trigger.monsterId;
        quality = trigger.quality;
        monsterMaxHp = clientMonsterCtrl.hp;
        monsterLeftHp = clientMonsterCtrl.hp;
        monsterLevel = clientMonsterCtrl.level;
        monsterName = clientMonsterCtrl.name;
        triggerPlayerName = GamePlayer.Instance.data.playerName;
        int escapeSeconds = ClientInfectData.Instance.GetInfectNature((InfectQualityType)quality).escapeSeconds;
        fleeTime = GameActivities.Instance.nowTime.AddSeconds(escapeSeconds);
        isFlee = false;
        getReward = false;
        isInvite = false;
    }

    public void Init(NotifyInfectNew newCtrl)
    {
        ClientMonsterCtrl clientMonsterCtrl = ClientMonsterData.Instance.GetClientMonsterCtrl(newCtrl.monsterId);
        messageId = newCtrl.messageId;
        monsterId = newCtrl.monsterId;
        // Quality comes from the infect monster config because the notice does not supply it.
        quality = ClientInfectData.Instance.GetInfectMonster(newCtrl.monsterId).quality;
        monsterMaxHp = clientMonsterCtrl.hp;
        monsterLeftHp = newCtrl.leftMonsterHp;
        monsterLevel = clientMonsterCtrl.level;
        monsterName = clientMonsterCtrl.name;
        triggerPlayerName = newCtrl.triggerPlayerName;
        // long.Parse throws FormatException if the timestamp text is not a whole number.
        fleeTime = PELTERIA_Helper.JavaTimeConvertDateTime(long.Parse(newCtrl.createTimestamp));
        if (leftTime.TotalSeconds <= 0.0)
        {
            isFlee = true;
        }
        else
        {
            isFlee = false;
        }
        getReward = false;
        isInvite = false;
    }

    public ClientInfectMonsterCtrl GetClientInfectMonsterData()
    {
        return ClientInfectData.Instance.GetInfectMonster(monsterId);
    }

    /// <summary>
    /// Only remaining HP is updated; all flags are kept.
    /// </summary>
    public void RefreshData(ServerInfectData data)
    {
        monsterLeftHp = data.monsterLeftHp;
    }

    public void SetInvite()
    {
        isInvite = true;
    }
}
