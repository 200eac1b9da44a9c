/*
 * Keeps the single client-side copy of the player's server state and applies server replies to it.
 * Update methods overwrite fields of data and then raise events so listeners can refresh. Level
 * changes also raise the level event, and two of those paths ask ServerQuest to refresh
 * achievements. Request methods send through ServerHelper.Instance with a handler in this class,
 * and each handler reads the reply's value and args before raising its event. data must be
 * assigned before any update or handler runs, because each of them dereferences it.
 */
using UnityEngine;

public class ServerPlayer 
{
    #region

    private static ServerPlayer instance;
    private ServerPlayer()
    {
    
    }
    /// <summary>
    /// The instance is created on first access, and later accesses return that same object.
    /// </summary>
    public static ServerPlayer Instance
    {
        get
        {
            if (instance == null)
                instance = new ServerPlayer();
            return instance;
        }
    }

    public void sh() 
    {
        Debug.Log(data.arenaTime);
        Debug.Log(data.arenaTime);
        Debug.Log(data.arenaTime);
        Debug.Log(data.arenaTime);
        Debug.Log(data.arenaTime);
    }
    #endregion

    #region Update Player Data

    /// <summary>
    /// This is the shared player record. Every update method writes to it, and ServerQuest level
    /// refreshes are triggered from here.
    /// </summary>
    public ServerPlayerCtrl data;

    public delegate void ServerUpdatePlayerCallBack();
    public event ServerUpdatePlayerCallBack serverUpdatePlayerCallBack;

    public delegate void ServerUpdatePlayerSTCallBack();
    public event ServerUpdatePlayerSTCallBack serverUpdatePlayerSTCallBack;

    public delegate void ServerUpdatePlayerIconCallBack();
    public event ServerUpdatePlayerIconCallBack serverUpdatePlayerIconCallBack;

    public delegate void ServerUpdatePlayerIconErrorCallBack();
    public event ServerUpdatePlayerIconErrorCallBack serverUpdatePlayerIconErrorCallBack;

    /// <summary>
    /// The old level is compared before it is overwritten. The general event fires first; then,
    /// only on a level change, the level event fires and ServerQuest requests an achievement
    /// update.
    /// </summary>
    public void UpdatePlayer(int gem, int gold, int level, int exp) 
    {
        bool levelup = false;
        data.gem = gem;
        data.gold = gold;
        if (data.level != level) 
        {
            levelup = true;
        }
        data.level = level;
        data.exp = exp;

        if (serverUpdatePlayerCallBack != null)
            serverUpdatePlayerCallBack();

        if (levelup) 
        {
            if (serverUpdatePlayerLevelCallBack != null) 
            {
                serverUpdatePlayerLevelCallBack(data.level);
            }

            ServerQuest.Instance.LevelUpAndUpdateAchieve();
        }
    }
    /// <summary>
    /// Sets gem, gold and training points and raises only the general event, with no level
    /// handling.
    /// </summary>
    public void UpdatePlayer(int trainPoint, int gem, int gold)
    {
        data.gem = gem;
        data.gold = gold;
        data.trp = trainPoint;

        if (serverUpdatePlayerCallBack != null)
            serverUpdatePlayerCallBack();
    }
    
    public delegate void ServerUpdatePlayerLevelCallBack(int level);
    public event ServerUpdatePlayerLevelCallBack serverUpdatePlayerLevelCallBack;

    /// <summary>
    /// Stamina is adjusted after the general event has fired, so listeners of that event see the
    /// stamina from before any bonus.
    /// </summary>
    public void UpdatePlayerLevel(int level, int exp) 
    {
        bool levelup = false;
        if (data.level != level)
        {
            levelup = true;
        }
        data.level = level;
        data.exp = exp;

        if (serverUpdatePlayerCallBack != null)
            serverUpdatePlayerCallBack();

        if (levelup)
        {
            //级数小于30级的玩家升级加8体力
            if (data.level < 30)
            {
                data.stamina += 8;

                if (data.stamina > 30) 
                    data.stamina = 30;
            }

            if (serverUpdatePlayerLevelCallBack != null)
            {
                serverUpdatePlayerLevelCallBack(data.level);
            }

            ServerQuest.Instance.LevelUpAndUpdateAchieve();
        }
    }

    /// <summary>
    /// Only arguments that are not null overwrite data, so callers can pass null to keep a field.
    /// Unlike the four-int overload, this one does not ask ServerQuest to refresh achievements on a
    /// level change.
    /// </summary>
    public void UpdatePlayer(int? gem, int? gold, int? level, int? exp,int? sp,int? st)
    {
        bool levelup = false;
        if (gem != null)
            data.gem = (int)gem;
        if (gold != null)
            data.gold = (int)gold;
        if (level != null)
        {
            // Comparing an int with an int? uses lifted equality. level is known to be non-null
            // here, so this is a plain value comparison.
            if (data.level != level)
            {
                levelup = true;
            }
            data.level = (int)level;
        }
        
        if (exp != null)
            data.exp = (int)exp;

       //精力
        if (sp != null)
            data.sp = (int)sp;
        if (st != null)
            data.stamina = (int)st;
        
        if (serverUpdatePlayerCallBack != null)
            serverUpdatePlayerCallBack();

        if (levelup)
        {
            if (serverUpdatePlayerLevelCallBack != null)
            {
                serverUpdatePlayerLevelCallBack(data.level);
            }
        }
    }
    public void UpdatePlayer(int gem, int gold)
    {
        data.gem = gem;
        data.gold = gold;

        if (serverUpdatePlayerCallBack != null)
            serverUpdatePlayerCallBack();
    }

    public void UpdatePlayer(int gold)
    {
        data.gold = gold;

        if (serverUpdatePlayerCallBack != null)
            serverUpdatePlayerCallBack();
    }
    public void UpdatePlayerSp(int sp)
    {
        data.sp = sp;

        if (serverUpdatePlayerCallBack != null)
            serverUpdatePlayerCallBack();
    }
    /// <summary>
    /// Only Gem and Gold are written. Any other MoneyType leaves data unchanged but still raises
    /// the general event.
    /// </summary>
    public void UpdatePlayer(MoneyType type, int value)
    {
        switch (type) 
        {
            case MoneyType.Gem:
                data.gem = value;
                break;
            case MoneyType.Gold:
                data.gold = value;
                break;
        }

        if (serverUpdatePlayerCallBack != null)
            serverUpdatePlayerCallBack();
    }

    public void UpdatePlayerTrp(int trp)
    {
        data.trp = trp;
        if (serverUpdatePlayerCallBack != null)
            serverUpdatePlayerCallBack();
    }

    /// <summary>
    /// Raises the stamina event rather than the general one, so listeners of
    /// serverUpdatePlayerCallBack are not told about this change.
    /// </summary>
    public void UpdatePlayerStamina(int _stamina) 
    {
        data.stamina = _stamina;
        
        if (serverUpdatePlayerSTCallBack != null)
            serverUpdatePlayerSTCallBack();
    }

    public void SetPlayerIcon(Texture2D text)
    {
    }

    /// <summary>
    /// Success is judged by whether res.value deserialises to a non-null object. On success the
    /// Texture2D passed in args[0] is stored under the player's id, replacing any earlier image.
    /// The cast throws if that argument is not a Texture2D.
    /// </summary>
    public void SetPlayerIconHandler(Response res) 
    {
        ServerIconFeedBack back = JsonUtil.DeserializeObject<ServerIconFeedBack>(res.value);

        if (back != null)
        {
            Texture2D _text = (Texture2D)res.args[0];
            if (ServerImage.Instance.imageDic.ContainsKey(data.playerId))
            {
                ServerImage.Instance.imageDic[data.playerId] = _text;
            }
            else 
            {
                ServerImage.Instance.imageDic.Add(data.playerId, _text);
            }
            if (serverUpdatePlayerIconCallBack != null)
            {
                serverUpdatePlayerIconCallBack();
            }
            
        }
        else 
        {
            if (serverUpdatePlayerIconErrorCallBack != null)
            {
                serverUpdatePlayerIconErrorCallBack();
            }
        }
    }
    #endregion



    public delegate void ServerEquipCoolDownResetOKCallBack();
    public event ServerEquipCoolDownResetOKCallBack serverEquipCoolDownResetOKCallBack;
    public delegate void ServerEquipCoolDownResetErrorCallBack(GameErrorType error);
    public event ServerEquipCoolDownResetErrorCallBack serverEquipCoolDownResetErrorCallBack;
    //冷却CD加速
    public void EquipmentCoolDownSpeedUp() 
    {
    }

    /// <summary>
    /// On error, only the error event is raised and data is left untouched. On success the cooldown
    /// is stored and gem is set through UpdatePlayer with the current gold, so the general event
    /// fires before the OK event.
    /// </summary>
    public void EquipmentCoolDownSpeedUpHandler(Response res) 
    {
        GameErrorType error = res.errorMsg;
        if (error != GameErrorType.NO_ERROR)
        {
            if (serverEquipCoolDownResetErrorCallBack != null) 
            {
                serverEquipCoolDownResetErrorCallBack(res.errorMsg);
            }
            return;
        }
        GameEquipmentCoolDownResetFeedBack back = JsonUtil.DeserializeObject<GameEquipmentCoolDownResetFeedBack>(res.value);
        data.equipment_strength_cooldown = back.equipment_strength_cooldown;
        UpdatePlayer(back.gem, data.gold);
        if (serverEquipCoolDownResetOKCallBack != null)
        {
            serverEquipCoolDownResetOKCallBack();
        }
    }
    public delegate void ServerUpdatePlayerLevelForResetCallBack(int level);
    public event ServerUpdatePlayerLevelForResetCallBack serverUpdatePlayerLevelForResetCallBack;
    /// <summary>
    /// Raises the reset event with the current level and changes no data.
    /// </summary>
    public void ResetPlayerLevel()
    {
        if (serverUpdatePlayerLevelForResetCallBack != null)
        {
            serverUpdatePlayerLevelForResetCallBack(data.level);
        }
    }

    //GM
    public void GM(int level)
    {
        ServerHelper.Instance.GM(level,new ResponseHandler(GMHandler));
    }
    public void GMHandler(Response res) 
    {
    }


    //扩展背包容量
    public delegate void ServerExtendBagNumOKCallBack(BagType bag);
    public event ServerExtendBagNumOKCallBack serverExtendBagNumOKCallBack;
    public void ExtendBagNum(BagType bag) 
    {
        ServerHelper.Instance.ExtendBagNum(bag,new ResponseHandler(ExtendBagNumHandler));
    }
    /// <summary>
    /// The reply value is the new gem total, and int.Parse throws if it is not numeric. Setting
    /// data.gem directly raises no general update event. The bag in args[0] chooses which store
    /// gains slotopennum open slots; other BagType values only change gem.
    /// </summary>
    private void ExtendBagNumHandler(Response res) 
    {
        data.gem = int.Parse(res.value);
        BagType bag = (BagType)res.args[0];
        switch (bag) 
        {
            case BagType.card: ServerCard.Instance.nowOpenCount += ClientBaseConfig.Instance.data.slotopennum; break;
            case BagType.equip: ServerEquipment.Instance.nowOpenCount += ClientBaseConfig.Instance.data.slotopennum; break;
            case BagType.item: ServerItem.Instance.nowOpenCount += ClientBaseConfig.Instance.data.slotopennum; break;
        }

        if (serverExtendBagNumOKCallBack != null) 
        {
            serverExtendBagNumOKCallBack(bag);
        }
    }

    public delegate void ServerSetPlayerSignatureOKCallBack(string signature);
    public event ServerSetPlayerSignatureOKCallBack serverSetPlayerSignatureOKCallBack;
    public string playerSignature;
    /// <summary>
    /// The signature is stored before the request is sent. The handler does not inspect res, so the
    /// OK event reports this stored value whatever the reply.
    /// </summary>
    public void SetPlayerSignature(string signature) 
    {
        playerSignature = signature;
        ServerHelper.Instance.SetPlayerSignature(signature,new ResponseHandler(SetPlayerSignatureHandler));
    }

    public void SetPlayerSignatureHandler(Response res) 
    {
        if (serverSetPlayerSignatureOKCallBack != null)
        {
            serverSetPlayerSignatureOKCallBack(playerSignature);
        }
    }

    //切换玩家类型
    public delegate void ServerChangePlayerRoleTypeCallBack();
    public event ServerChangePlayerRoleTypeCallBack serverChangePlayerRoleTypeCallBack;
    public void ChangePlayerRoleType(int changeType) 
    {
        ServerHelper.Instance.ChangePlayerRoleType(changeType,new ResponseHandler(ChangePlayerRoleTypeHandler));
    }
    /// <summary>
    /// args[0] carries the requested type. At 5 or above, the current type is saved to
    /// prevRoleType, the new one is applied, and change_role_type_gems is deducted from gem (for
    /// example 100 gems and a cost of 20 leaves 80). Below 5, roleType is restored from
    /// prevRoleType.
    /// </summary>
    public void ChangePlayerRoleTypeHandler(Response res) 
    {
        int rt = (int)res.args[0];
        if (rt >= 5)
        {
            data.prevRoleType = data.roleType;//上一阶段
            data.roleType = rt;
            UpdatePlayer(data.gem - ClientBaseConfig.Instance.data.change_role_type_gems, data.gold);
        }
        else
        {
            data.roleType = data.prevRoleType;
        }

        if (serverChangePlayerRoleTypeCallBack != null) 
        {
            serverChangePlayerRoleTypeCallBack();
        }
    }

}
