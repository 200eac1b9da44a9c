/*
 * Builds the level-up reward list and drives its reminder badge. InitGameData creates one
 * GameLevelUpCtrl per level in ClientLevelUpData and resolves each reward's icon and name by drop
 * type. It also marks levels that ServerLevelUp reports as claimed, and lights the badge when an
 * unclaimed level is at or below the player's level. GetLevelUpPrices sends a claim, and
 * GetLevelUpPricesOKCallBack marks it, raises the event with display items and recomputes the
 * badge. PlayerLevelUpCallBack lights the badge when the player reaches a configured level. Init
 * must run before InitGameData, which appends to the list that Init creates.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Reward row for one level; haveGot mirrors the server's claimed state.
/// </summary>
public class GameLevelUpCtrl
{
    public int level;

    public GameLevelItemCtrl[] items;

    public bool haveGot;
}

/// <summary>
/// Display data for one reward of a level; icon and name stay unset for drop types that
/// InitGameData does not map.
/// </summary>
public class GameLevelItemCtrl
{
    public eDrop type;

    public string iconName;

    public int count;

    public string name;
}


public class GameLevelUp : GameBase
{
	private static GameLevelUp instance;
	
	private GameLevelUp()
	{
	}
	
	public static GameLevelUp Instance {
		get {
			if (instance == null) 
				instance = new GameLevelUp ();
			
			return instance;
		}
	}

    /// <summary>
    /// Levels from config; this is null until InitGameData runs, and PlayerLevelUpCallBack reads
    /// it.
    /// </summary>
    private List<int> allLevels; 

    public List<GameLevelUpCtrl> datas;

    public override void Init()
    {
        base.Init();
        datas = new List<GameLevelUpCtrl>();
        InitCallBack();
    }

    public override void InitGameData()
    {
        int redInfoCount = 0;
        allLevels = ClientLevelUpData.Instance.GetAllLevels();
        for (int i = 0; i < allLevels.Count;i++ ){
            GameLevelUpCtrl game = new GameLevelUpCtrl();
            game.level = allLevels[i];
            string id = ClientLevelUpData.Instance.GetLevelUpDropId(game.level);

            // The drop id must exist in ClientDropData, or the indexer throws.
            ClientDropCtrl[] backs = ClientDropData.Instance.dic[id];
            game.items = new GameLevelItemCtrl[backs.Length];

            for (int j = 0; j < backs.Length; j++){
                game.items[j] = new GameLevelItemCtrl();
                game.items[j].count = backs[j].count;
                // The type is stored as numeric text, so a non-numeric value makes int.Parse
                // throw; types not listed keep only their count.
                switch ((DropType)int.Parse(backs[j].type)){
                    case DropType.SKILL:
                        game.items[j].type = eDrop.eSkill;
                        game.items[j].iconName = ClientSkillData.Instance.GetClientSkillCtrl(backs[j].id).icon;
                        game.items[j].name = ClientSkillData.Instance.GetClientSkillCtrl(backs[j].id).name;
                        break;
                    case DropType.STONE:
                        game.items[j].type = eDrop.eStone; 
                        // Stone rewards take their icon and name from the first attribute entry.
                        game.items[j].iconName = ClientStoneData.Instance.datasAttribute[backs[j].id][0].icon;
                        game.items[j].name = ClientStoneData.Instance.datasAttribute[backs[j].id][0].name;
                        break;
                    case DropType.EQUIP:
                        game.items[j].type = eDrop.eEquip;
                        game.items[j].iconName = ClientEquipment.Instance.GetEquipCtrl(backs[j].id).icon;
                        game.items[j].name = ClientEquipment.Instance.GetEquipCtrl(backs[j].id).name;
                        break;
                    case DropType.ITEM:
                        game.items[j].type = eDrop.eItem;
                        game.items[j].iconName = ClientItemData.Instance.GetClientItemCtrl(backs[j].id).icon;
                        game.items[j].name = ClientItemData.Instance.GetClientItemCtrl(backs[j].id).name;
                        break;
                    case DropType.GEM:
                        game.items[j].type = eDrop.eGem; 
                        game.items[j].iconName = "gem";
                        game.items[j].name = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_51);
                        break;
                    case DropType.CARD:
                        game.items[j].type = eDrop.eCard; 
                        game.items[j].iconName = ClientCardData.Instance.GetClientCardCtrl(backs[j].id).icon;
                        game.items[j].name = ClientCardData.Instance.GetClientCardCtrl(backs[j].id).name;
                        break;
                    case DropType.GOLD:
                        game.items[j].type = eDrop.eMoney; 
                        game.items[j].iconName = "gold";
                        game.items[j].name = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_61);
                        break; 

                    case DropType.Trp:
                        game.items[j].type = eDrop.eTrp; 
                        game.items[j].iconName = "Trp";
                        game.items[j].name = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_187);
                        break; 
                }
            }
            // Unclaimed levels at or below the server player level count toward the badge; at
            // player level 12, an unclaimed level 10 counts but level 15 does not.
            if (ServerLevelUp.Instance.IfGet(game.level)){
                //已经领取的
                game.haveGot = true;
            }
            else{
                game.haveGot = false;
                //没有领取 判断应有
                if (game.level <= ServerPlayer.Instance.data.level)
                    redInfoCount ++;
            }

            datas.Add(game);
        }

        // The badge is set once, after all levels have been scanned.
        if (redInfoCount != 0) 
            GameUI_MainManager.SetRemindState(RemindType.Award, RemindCtrlType.LevelUp, true);
        else
            GameUI_MainManager.SetRemindState(RemindType.Award, RemindCtrlType.LevelUp, false);
    }

    public void InitCallBack()
    {
        // Subscribes only on first login; UnitCallBack removes the same three handlers.
        if (!InitData.Instance.firstLogin) return;
        ServerLevelUp.Instance.serverGetLevelUpPricesOKCallBack += new ServerLevelUp.ServerGetLevelUpPricesOKCallBack(GetLevelUpPricesOKCallBack);
        ServerLevelUp.Instance.serverGetLevelUpPricesErrorCallBack += new ServerLevelUp.ServerGetLevelUpPricesErrorCallBack(GetLevelUpPricesErrorCallBack);

        ServerPlayer.Instance.serverUpdatePlayerLevelCallBack += new ServerPlayer.ServerUpdatePlayerLevelCallBack(PlayerLevelUpCallBack); 
    }

    public void UnitCallBack()
    {
        // Removal with a fresh delegate works because delegates compare equal by target and
        // method.
        ServerLevelUp.Instance.serverGetLevelUpPricesOKCallBack -= new ServerLevelUp.ServerGetLevelUpPricesOKCallBack(GetLevelUpPricesOKCallBack);
        ServerLevelUp.Instance.serverGetLevelUpPricesErrorCallBack -= new ServerLevelUp.ServerGetLevelUpPricesErrorCallBack(GetLevelUpPricesErrorCallBack);

        ServerPlayer.Instance.serverUpdatePlayerLevelCallBack -= new ServerPlayer.ServerUpdatePlayerLevelCallBack(PlayerLevelUpCallBack); 
    }

    void PlayerLevelUpCallBack (int level)
    {
        // Only turns the badge on; GetLevelUpPricesOKCallBack is where it gets cleared.
        if (allLevels.Contains(level)) {
            GameUI_MainManager.SetRemindState (RemindType.Award, RemindCtrlType.LevelUp, true);
        } 
    }

    public void GetLevelUpPrices(int level)
    {
        // The reply arrives through GetLevelUpPricesOKCallBack or GetLevelUpPricesErrorCallBack.
        ServerLevelUp.Instance.GetLevelUpPrices(level);
    }

    public delegate void GameGetLevelUpPricesOKCallBack(List<GetItemCtrl> list);

    public event GameGetLevelUpPricesOKCallBack gameGetLevelUpPricesOKCallBack;

    public void GetLevelUpPricesOKCallBack(int level,List<GameDropCtrl> ctrls)
    {
        GameDrop.Instance.CheckDrop(ctrls);
        // Marks every row with that level; rows with other levels are left alone.
        for (int i = 0; i < datas.Count; i++) {
            if (datas[i].level == level){
                datas[i].haveGot = true;
            }
        }
        if (gameGetLevelUpPricesOKCallBack != null)
            gameGetLevelUpPricesOKCallBack(GameTools.GetShowList(ctrls));

        // Recomputes the badge against GamePlayer's level. It stays on while any unclaimed level
        // is at or below that level, as with levels 5, 10 and 15 where 10 is unclaimed and the
        // player is level 12; otherwise it is cleared.
        foreach (GameLevelUpCtrl l in datas) {
            if (l.haveGot == false && l.level <= GamePlayer.Instance.data.playerLevel)
            {
                GameUI_MainManager.SetRemindState (RemindType.Award, RemindCtrlType.LevelUp, true);
                return;
            }
        }
        GameUI_MainManager.SetRemindState (RemindType.Award, RemindCtrlType.LevelUp, false);
    }

    public delegate void GameGetLevelUpPricesErrorCallBack(int level,GameErrorType type);

    public event GameGetLevelUpPricesErrorCallBack gameGetLevelUpPricesErrorCallBack;

    public void GetLevelUpPricesErrorCallBack(int level,GameErrorType type)
    {
        // Passes the error through unchanged, together with the level it concerns.
        if (gameGetLevelUpPricesErrorCallBack != null)
            gameGetLevelUpPricesErrorCallBack(level,type);
    }

}
