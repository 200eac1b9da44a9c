/*
 * Holds the pet-capture state (captured pets, capture grid slots and per-field entry counts) and
 * wraps the capture requests. InitData rebuilds all three collections from a LoginPetCaptrue,
 * either passed in directly or fetched by requestdata; field definitions come from
 * ClientPetCaptrue and only their counts come from the server. Each request method hands a handler
 * to ServerHelper. The handler reads the reply value and the echoed request arguments in
 * Response.args, updates these collections or the player's gems and items, then raises its event
 * if anyone subscribed. InitData must run before the other members, which assume the collections
 * exist.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;

public class ServerPetCaptrue {
	private static ServerPetCaptrue instance;

    //开格子消耗钻石值
    public List<ServerCaptrueGridCtrl> data_Grid;
    public Dictionary<string, ServerCaptruePetCtrl> data_Pet;
    public List<ServerCaptrueFieldCtrl> data_Field;

    public int maxPetGrid;
    /// <summary>
    /// Number of open grids across all types; InitData sums the open counts, and each bought grid
    /// adds one.
    /// </summary>
    public int CurrentMaxGrid = 0;

    /// <summary>
    /// Pending callback from requestdata; only one is held, so a second request made before the
    /// reply replaces the first.
    /// </summary>
    System.Action<object> m_objcbcaptrueopen;

    /// <summary>
    /// Ball item ids indexed by eCaptrueBallType value minus one, used by GetBallCount and UseBall.
    /// </summary>
    private string[] ballItemId = new string[] { "it_buzhuo_jinglingqiu", "it_buzhuo_chaojiqiu", "it_buzhuo_dashiqiu" };
    public delegate void ServerCaptrueEnterFieldCallBack();
    public event ServerCaptrueEnterFieldCallBack serverCaptrueEnterFieldCallBack;

    public delegate void ServerCaptrueFieldOverCallBack(int result, string petID);
    public event ServerCaptrueFieldOverCallBack serverCaptrueFieldOverCallBack;

    public delegate void ServerDoPetCaptrueCallBack(int tired, string petInsId);
    public event ServerDoPetCaptrueCallBack serverDoPetCaptrueCallBack;

    public delegate void ServerGiveupPetCallBack();
    public event ServerGiveupPetCallBack serverGiveupPetCallBack;

    public delegate void ServerBuyPetCaptrueGridIndexCallBack(int openIndex);
    public event ServerBuyPetCaptrueGridIndexCallBack serverBuyPetCaptrueGridIndexCallBack;

    public delegate void ServerBuyEnterFieldCountCallBack();
    public event ServerBuyEnterFieldCountCallBack serverBuyEnterFieldCountCallBack;
    public static ServerPetCaptrue Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new ServerPetCaptrue();
			}
			return instance;
		}
	}

    private ServerPetCaptrue()
	{
		
	}

    /// <summary>
    /// Zeroes the bought and played counts on every field without contacting the server.
    /// </summary>
    public void ResetFieldCount()
    {
        for(int i = 0; i < data_Field.Count; i++)
        {
            data_Field[i].buyCount = 0;
            data_Field[i].playCount = 0;
        }
    }

    public void requestdata(System.Action<object> cb)
    {
        m_objcbcaptrueopen = cb;
        ServerHelper.Instance.GetPlayerData(getdatacb);
    }

    /// <summary>
    /// The callback runs whether or not data was parsed, always with null, and is then cleared so
    /// it fires once.
    /// </summary>
    public void getdatacb(Response res)
    {
        var data = JsonUtil.DeserializeObject<ServerPlayerDataFeedBack>(res.value);
        if(null != data)
        {
            Instance.InitData(data.catchLoginBean);
        }
        if(null != m_objcbcaptrueopen)
        {
            m_objcbcaptrueopen(null);
            m_objcbcaptrueopen = null;
        }
    }

    public void InitData(LoginPetCaptrue captrue)
    {
        data_Grid = new List<ServerCaptrueGridCtrl>();
        data_Pet = new Dictionary<string, ServerCaptruePetCtrl>();

        data_Field = new List<ServerCaptrueFieldCtrl>();
        CurrentMaxGrid = 0;

        // Pets go in keyed by instance id, then expired ones are removed; Dictionary.Add throws if
        // two pets share an instance id.
        for (int i = 0; i < captrue.pet.Length; i++)
        {
            ServerCaptruePetCtrl pet = new ServerCaptruePetCtrl();
            pet.Init(captrue.pet[i]);
            data_Pet.Add(pet.InsId, pet);
        }
        ClearFreePetData();

        // Each index entry expands into total grids of its type, with the first open ones marked
        // open. For example open 2 and total 4 gives two open grids plus closed grids with index 3
        // and 4 costing 300 and 400 gems.
        for (int i = 0; i < captrue.index.Length;i++)
        {
            CurrentMaxGrid += captrue.index[i].open;
            for (int j = 0; j < captrue.index[i].total;j++)
            {
                ServerCaptrueGridCtrl grid = new ServerCaptrueGridCtrl();
                grid.gridType = (eCaptrueGridType)captrue.index[i].type;
                if(j < captrue.index[i].open)
                {
                    grid.isOpen = true;
                }
                else
                {
                    grid.openGem = (j + 1) * 100;
                    grid.index = j + 1;
                }
                data_Grid.Add(grid);
            }
        }

        for (int i = 0; i < ClientPetCaptrue.Instance.data_Field.Count; i++)
        {
            ClientPetCaptrueFieldCtrl cfield = ClientPetCaptrue.Instance.data_Field[i];
            ServerCaptrueFieldCtrl sfield = new ServerCaptrueFieldCtrl();
            sfield.fieldId = cfield.flag;
            sfield.maxCount = cfield.time;
            sfield.name = cfield.name;
            sfield.openLevel = cfield.level;
            // Counts are matched by fieldId; if several entries match, the last one wins, and a
            // field with no match keeps its default counts.
            if (null!= captrue.count)
            {
                int idx = -1;
                for (int j = 0; j < captrue.count.Length;j++ )
                {
                    if (captrue.count[j].fieldId.Equals(cfield.flag))
                    {
                        idx = j;
                    }
                }
                if(idx != -1)
                {
                    sfield.buyCount = captrue.count[idx].buyCount;
                    sfield.playCount = captrue.count[idx].playCount;
                }
            }
            data_Field.Add(sfield);
           
        }
    }

    //清除掉已到时间的宠物
    public void ClearFreePetData()
    {
        // Pets whose leftTime is zero or negative are collected first and removed after the loop,
        // since a Dictionary cannot be changed while it is enumerated.
        if (data_Pet.Count < 1)
        {
            return;
        }
        List<string> keys = new List<string>();
        foreach (KeyValuePair<string, ServerCaptruePetCtrl> kp in data_Pet)
        {
            if (kp.Value.leftTime.TotalSeconds <= 0)
            {
                keys.Add(kp.Key);
            }
        }
        for (int i = 0; i < keys.Count; i++)
        {
            data_Pet.Remove(keys[i]);
        }
    }


    /// <summary>
    /// 进入抓宠场地
    /// </summary>
    /// <param name="fieldId"></param>
    public void CaptrueEnterField(string fieldId)
    {
        ServerHelper.Instance.CaptrueEnterField(fieldId, CaptrueEnterFieldHandler);
    }

    public void CaptrueEnterFieldHandler(Response res)
    {
        // The value is treated as a monster id wrapped in one character on each side, and those
        // characters are stripped before the lookup.
        string sEnemy = res.value.Substring(1,res.value.Length-2);

        // args[0] echoes the requested field id; only the first matching field's play count is
        // raised.
        string fieldId = (string)res.args[0];
        for (int i = 0; i < data_Field.Count;i++ )
        {
            if (data_Field[i].fieldId.Equals(fieldId))
            {
                data_Field[i].playCount++;
                break;
            }
        }

        
        List<Fighter> fighters = new List<Fighter>();
        Fighter f;
        ClientMonsterCtrl monster = ClientMonsterData.Instance.GetClientMonsterCtrl(sEnemy);
        // The enemy side is six slots with the monster at its configured position; position 2
        // gives null, null, monster, null, null, null.
        for (int i = 0; i < 6; i++)
        {
            if (i == monster.position)
            {
                f = new Fighter();
                f.InitData(monster);
                fighters.Add(f);
            }
            else
            {
                fighters.Add(null);
            }
        }
        List<FightDataCtrl> dataList = new List<FightDataCtrl>();
        FightDataCtrl data = new FightDataCtrl();
        data.fighters = fighters;
        dataList.Add(data);


        // Enemy data is loaded before player data, and the enter event fires only after both are
        // in place.
        HxSingleton<FightData>.Ins.InitPVEEnemyData(dataList);

        GameTeamCtrl[] teams = GameTeam.Instance.teams;
        List<Fighter> fs = new List<Fighter>();
        Fighter f2;
        // Player fighters follow GameTeam slot order, with null for empty slots, so positions line
        // up with the team layout.
        foreach (GameTeamCtrl ctrl in teams)
        {
            f2 = new Fighter();
            if (ctrl != null && ctrl.card != null)
            {
                f2.InitData(ctrl);
                fs.Add(f2);
            }
            else
            {
                fs.Add(null);
            }
        }

        FightDataCtrl data2 = new FightDataCtrl();
        data2.fighters = fs;
        HxSingleton<FightData>.Ins.InitPlayerData(data2);

        if(null != serverCaptrueEnterFieldCallBack)
        {
            serverCaptrueEnterFieldCallBack();
        }
    }



    /// <summary>
    /// 通知抓宠结果
    /// </summary>
    /// <param name="result"></param>
    public void CaptrueFieldOver(bool result)
    {
       
        ServerHelper.Instance.CaptrueFieldOver(result, CaptrueFieldOverHandler);
    }


    public void CaptrueFieldOverHandler(Response res)
    {
        int _result = (int)res.args[0];
        string _petID = string.Empty;
        // A result of 1 means the reply carries the captured pet, which is stored under its
        // instance id; the event gets pet.id, or an empty string for any other result.
        if (_result == 1)
        {
            LoginPetCaptruePet pet = JsonUtil.DeserializeObject<LoginPetCaptruePet>(res.value);
            ServerCaptruePetCtrl c = new ServerCaptruePetCtrl();
            c.Init(pet);
            data_Pet.Add(c.InsId, c);
            _petID = pet.id;
        }
        if (null != serverCaptrueFieldOverCallBack)
        {
            serverCaptrueFieldOverCallBack(_result, _petID);
        }
    }



    /// <summary>
    /// 宠物抓捕
    /// </summary>
    /// <param name="petInsId"></param>
    /// <param name="type"></param>
    public void DoPetCaptrue(string petInsId,int type)
    {
        ServerHelper.Instance.DoPetCaptrue(petInsId, type, DoPetCaptrueHandler);
    }

     public void DoPetCaptrueHandler(Response res)
    {
        ServerDoCaptrueFeedback feed = JsonUtil.DeserializeObject<ServerDoCaptrueFeedback>(res.value);
        // args[1] is the ball type; one ball is deducted whatever the capture outcome.
        UseBall((eCaptrueBallType)(int)res.args[1]);

        // A non-empty drop instance id sends the drop through ServerDrops and GameDrop and removes
        // the pet named by args[0] from data_Pet; an empty one only copies the reply's tired value
        // onto that pet.
        if (!feed.dropBean.insId.Equals(string.Empty))
        {
            List<GameDropCtrl> list = ServerDrops.Instance.CheckDrop(feed.dropBean);
            GameDrop.Instance.CheckDrop(list);

            if (data_Pet.ContainsKey((string)res.args[0]))
            {
                data_Pet.Remove((string)res.args[0]);
            }
        }
        else
        {
            if (data_Pet.ContainsKey((string)res.args[0]))
            {
                data_Pet[(string)res.args[0]].tired = feed.tired;
            }
        }

        if(null != serverDoPetCaptrueCallBack)
        {
            serverDoPetCaptrueCallBack(feed.tired, feed.dropBean.insId);
        }
    }


    /// <summary>
    /// 放生
    /// </summary>
    /// <param name="petInsId"></param>
    public void DoGiveupPet(string petInsId)
    {
        ServerHelper.Instance.DoGiveupPet(petInsId, DoGiveupPetHandler);
    }

    public void DoGiveupPetHandler(Response res)
    {
        string petId = (string)res.args[0];
        // The pet is removed only if it is still present, so a repeated reply leaves data_Pet
        // unchanged.
        if (data_Pet.ContainsKey(petId))
        {
            data_Pet.Remove(petId);
        }
        if (null != serverGiveupPetCallBack)
        {
            serverGiveupPetCallBack();
        }
    }


    /// <summary>
    /// 购买宠物格子的下标
    /// </summary>
    /// <param name="type"></param>
    public void BuyPetCaptrueGridIndex(eCaptrueGridType type)
    {
        ServerHelper.Instance.BuyPetCaptrueGridIndex((int)type, BuyPetCaptrueGridIndexHandler);
    }

    public void BuyPetCaptrueGridIndexHandler(Response res)
    {
        // The reply value is the player's remaining gem count; gold is kept as it is.
        int gem = int.Parse(res.value);

        eCaptrueGridType type = (eCaptrueGridType)(int)res.args[0];
        ServerPlayer.Instance.UpdatePlayer(gem, ServerPlayer.Instance.data.gold);

        // Opens the first closed grid of the bought type; idx is its position in data_Grid across
        // all types, or -1 when none is closed. CurrentMaxGrid grows by one either way.
        int idx = -1;
        for (int i = 0; i < data_Grid.Count; i++)
        {
            if (data_Grid[i].gridType == type && !data_Grid[i].isOpen)
            {
                data_Grid[i].isOpen = true;
                idx = i;
                break;
            }
        }
        CurrentMaxGrid++;

        if(null != serverBuyPetCaptrueGridIndexCallBack)
        {
            serverBuyPetCaptrueGridIndexCallBack(idx);
        }
    }



    public void BuyEnterFieldCount(string fieldId)
    {
        ServerHelper.Instance.BuyEnterFieldCount(fieldId, BuyEnterFieldCountHandler);
    }

    public void BuyEnterFieldCountHandler(Response res)
    {
        int gem = int.Parse(res.value);
        ServerPlayer.Instance.UpdatePlayer(gem, ServerPlayer.Instance.data.gold);

        string fieldId = (string)res.args[0];
        for(int i = 0; i < data_Field.Count; i++)
        {
            if(data_Field[i].fieldId.Equals(fieldId))
            {
                // Buying an entry raises buyCount and lowers playCount by one, which frees one
                // more play for the first matching field.
                data_Field[i].buyCount++;
                data_Field[i].playCount--;
                break;
            }
        }
        if(null != serverBuyEnterFieldCountCallBack)
        {
            serverBuyEnterFieldCountCallBack();
        }
    }

    public int GetBallCount(eCaptrueBallType type)
    {
        // Enum value 1 maps to the first ball id; a missing item entry yields 0.
        int idx = (int)type - 1;
        int result = 0;
        if(idx < ballItemId.Length && GameItemData.Instance.datas.ContainsKey(ballItemId[idx]))
        {
            result = GameItemData.Instance.datas[ballItemId[idx]].count;
        }
        return result;
    }

    public void UseBall(eCaptrueBallType type)
    {
        int idx = (int)type - 1;
        // Removes one ball from both ServerItem and GameItemData, and only when the local item
        // data holds that id.
        if (idx < ballItemId.Length && GameItemData.Instance.datas.ContainsKey(ballItemId[idx]))
        {
            ServerItem.Instance.RemoveItemCount(ballItemId[idx], 1);
            GameItemData.Instance.RemoveItemCount(ballItemId[idx], 1);
        }
    }
}



public class ServerCaptrueGridCtrl
{
    /// <summary>
    /// InitData sets openGem and index only for closed grids; open grids keep their defaults.
    /// </summary>
    public eCaptrueGridType gridType;
    public bool isOpen;
    public int openGem;
    public int index;
}
