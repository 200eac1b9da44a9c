/*
 * Plain data classes for server responses and their nested records. They hold no logic beyond a
 * few alias properties and one shallow clone. Many derive from ServerFeedBackBase for its notify,
 * error and tag fields. Others, such as BattleEndFeedBack, QuestFinishFeedBack and
 * ServerRobotsFeedBack, stand alone. The explore and share handlers fill these types with
 * JsonUtil.DeserializeObject from a response's value string. Drop lists then go through
 * ServerDrops to become GameDropCtrl entries.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Fields shared by every subclass: a pushed notification, an error code and a tag.
/// </summary>
public class ServerFeedBackBase
{
    public ServerNotifyCtrl  notify;
    public int error;
    public int tag;

    public ServerFeedBackBase() { }
}

public class ServerInfoFeedBack : ServerFeedBackBase
{
    /// <summary>
    /// A raw string-to-string map whose keys and values are not interpreted here.
    /// </summary>
    public Dictionary<string, string> msg;

    public ServerInfoFeedBack()
    { }

}

public class IdleFeedBack : ServerFeedBackBase
{
    public IdleFeedBack()
    { }
}

public class SendMessageFeedBack : ServerFeedBackBase
{
    public SendMessageFeedBack()
    { }
}

public class VisitFriendFeedBack : ServerFeedBackBase
{
    public Dictionary<string, ServerMessageCtrl> message;
    public string name;
    public int level;
    public string roleid;
    public int vip_level;
    public string gender;
    public VisitFriendFeedBack()
    { }
}

/// <summary>
/// Does not derive from ServerFeedBackBase, so it has no error, notify or tag fields.
/// </summary>
public class Explore
{
    public int update_times_before;
    public int critical_count;
    public int times;
    public Explore()
    { }
}

public class EducateCallFeedBack : ServerFeedBackBase
{
	//空余培养师槽坐标
    public int pendingTrainerIdx;
    public int gems;
    public EducateCallFeedBack()
    { }
}

/// <summary>
/// Result of a single gacha draw. gold and gems hold the balances after the draw, and count holds
/// the daily count.
/// </summary>
public class GachaFeedBack : ServerFeedBackBase
{
    //gacha金币
    public int gold;
    //抽卡，复用
    public List<DropCtrl> drop;
    //剩余多少
    public int gems;
    public int seconds;
    //每日次数
    public int count;
    public GachaFeedBack()
    { }
    /// <summary>
    /// Alias of gems: reading or writing gem uses the same field, so code using either name sees
    /// one value.
    /// </summary>
    public int gem
    {
        get { return gems; }
        set { gems = value; }
    }
}

public class GachaTenFeedBack : ServerFeedBackBase
{
    //掉落道具，需要计算掉落种类
    public List<DropCtrl> drop;
    //gacha金币
    public int gold;
    //剩余多少
    public int gems;
    //每日剩余次数
    public int count;
    public GachaTenFeedBack()
    { }

}
/// <summary>
/// Stands alone instead of deriving from ServerFeedBackBase, so its notify field is a
/// QuestAndBattleNotify and not a ServerNotifyCtrl.
/// </summary>
public class QuestFinishFeedBack
{
    //当前领取奖励的任务ID
    public string finishQuest;
    //掉落
    public bool wasDroped;
    //下一个当前任务
    public ServerCurrentQuestCtrl acceptQuest;
    //推送消息：任务可接取，连接副本记录
    public QuestAndBattleNotify notify;
    public QuestFinishFeedBack()
    { }
}
/// <summary>
/// Shared by the quest completion and battle end results, so both deliver newly acceptable quests,
/// finished quest ids and dungeon entries in one shape.
/// </summary>
public class QuestAndBattleNotify
{
    //任务推送可接取
    public Dictionary<string,ServerCurrentQuestCtrl> add_quest_notify;
    public string[] finish_quest_notify;
    public Dictionary<string,string> dungeon_allow;
}

/// <summary>
/// Result of one stone visit. add_stone and gem are read-only views of stone and gems, so values
/// can only be set through those fields.
/// </summary>
public class VisitStoneFeedBack : ServerFeedBackBase
{
    public ServerStoneCtrl stone;
    //游戏币
    public int gold;
    public int[] stv;
    //钻石数量
    public int gems;

    public VisitStoneFeedBack()
    { }
    public ServerStoneCtrl add_stone {
        get { return stone; }
    }
    public int gem
    {
        get { return gems; }
    }
}

/// <summary>
/// Result of ten visits. result has one TenStoneClass per draw, each pairing its own stv array with
/// the stone it added. stone and stv also sit at the top level beside the gold and gems balances.
/// </summary>
public class VisitStoneTenTimesFeedBack : ServerFeedBackBase
{
    //游戏币
    public int gold;
    //钻石数量
    public int gems;
    public TenStoneClass[] result;
    public ServerStoneCtrl[] stone;
    public int[] stv;

    public VisitStoneTenTimesFeedBack()
    { }
}
public class TenStoneClass
{
    public int[] stv;
    public ServerStoneCtrl add_stone;
    public TenStoneClass()
    { }
}
public class UpgradeStoneFeedBack : ServerFeedBackBase
{
    //修改的宝玉
    public ServerStoneCtrl stone;
    //删除的宝玉Id
    public string[] stone_delete_array;
    public UpgradeStoneFeedBack()
    { }
}

/// <summary>
/// Carries a QuestAndBattleNotify like QuestFinishFeedBack. infectTrigger is the type that
/// ServerExplore passes to ServerInfect when its messageId is not empty.
/// </summary>
public class BattleEndFeedBack {
    //掉落游戏币
    public int gold;
    //掉落奖励
    public List<DropCtrl> drop;
    //玩家升级
    public int level;
    //玩家经验
    public int exp;
    public bool wasDroped;
    //判断完成时获得芯片ID
    public string chipId;
    //和任务相关
    public QuestAndBattleNotify notify;
    public ServerInfectTrigger infectTrigger;
}

/// <summary>
/// 副本扫荡返回信息
/// </summary>
public class BattleQuickFightFeedBack
{
    public int gold;
    public int level;
    public int exp;
    /// <summary>
    /// Drops are grouped under string keys, while chips come as one flat list of ids, so the two
    /// are read separately.
    /// </summary>
    public Dictionary<string, List<DropCtrl>> dropList;
    public List<string> chipIds;
}

//签到
public class SignFeedBack : ServerFeedBackBase {
    public bool have_signin;
    public int signin_index;
    //领取这次登录奖励的时间
    public bool[] last_meal_time;
    //连续24小时登录掉落奖励
    public string[] continue_award;
    //判断领取过奖励的下标
    public bool[] continue_award_time;
    //每日随机掉落的奖励
    public LoginAwardCtrl[] draw_award;
    //保存是否领取过掉落奖励
    public bool have_draw_award;
}

/// <summary>
/// One entry of the daily random draw; SignFeedBack keeps these in draw_award, with have_draw_award
/// beside them.
/// </summary>
public class LoginAwardCtrl {
    //随机掉落抽的轮数
    public int position;
    //掉落奖励的dropid
    public string dropid;
    //掉落奖励的下标
    public int index;
    public int time;
}
/// <summary>
/// Every scalar here is a nullable int, so a value the response leaves out can stay null and be
/// told apart from an explicit 0. Callers must check HasValue before reading.
/// </summary>
public class SignInPriceFeedBack : ServerFeedBackBase
{
        //领取这次登录奖励
        public int? st;
        public int? gem;
        public int? sp;
        public int? level;
        public int? exp;
        public int? gold;
        public ServerStoneCtrl[] add_stone_array;
        public ServerCardCtrl[] add_card_array;
        public ServerEquipmentCtrl[] add_equipment_array;
        public ServerSkillCtrl[] add_skill_array;
}

public class LevelUpPriceFeedBack : ServerFeedBackBase
{
    public List<DropCtrl> drop;
}

/// <summary>
/// ladder is the list shown, while score, rank and position are the requesting player's own values.
/// </summary>
public class ShowRankFeedBack : ServerFeedBackBase
{
    public ServerRankCtrl[] ladder;
    public int score;
    public int rank;
    public int position;
}


//PVP奖励
public class PVPFeedBack: ServerFeedBackBase
{
    /// <summary>
    /// Arena result: the defending fighters, award drops, the new sp, exp, gold and level, the
    /// refreshed ladder with the player's score and position, and arenaTimes.
    /// </summary>
    public Fighter[] defence;
    public List<DropCtrl> award;
    public int sp;
    public int exp;
    public int gold;
    public int level;
    public ServerRankCtrl[] ladder;
    public int score;
    public int position;
    public int arenaTimes;

}
/// <summary>
/// The three slot maps use string keys and hold equipment, stone and skill arrays, while team_card
/// lists the cards.
/// </summary>
public class ViewFormationFeedBack : ServerFeedBackBase
{
    public Dictionary<string, ServerEquipmentCtrl[]> slot;
    public Dictionary<string, ServerStoneCtrl[]> st_slot;
    public Dictionary<string, ServerSkillCtrl[]> sk_slot;
    public String roleid;
    public int level;
    public string name;
    public ServerCardCtrl[] team_card;
}

//刷新擂台加分
public class RefreshFeedBack : ServerFeedBackBase
{
    public int score;
}

public class TestFeedBack : ServerFeedBackBase
{

    private TestCtrl[][] md;
}
public class TestCtrl
{
    public int data1;
    public string data2;
}
/// <summary>
/// The same type also appears in ServerPlayerDataFeedBack as towerLoginMessageBean, so the login
/// snapshot and tower calls share one shape.
/// </summary>
public class TowerFeedBack : ServerFeedBackBase
{
    public int floorStatus;
    public int challengeNum;
    public int point;
    public int maxPoint;
    public int energy;
    public int floor;
    public int maxFloor;
    public int lastMaxFloor;
    public int artifice;
    public int strength;
    public int intelligence;
    public int[] additionalProperties;
    public int forwardProperty;
    public int rowNumber;
    public List<DropCtrl> randomDrop;
    public List<DropCtrl> topDrop;
    public List<DropCtrl> recordDrop;
    public TowerDropCtrl towerDropCBean;
    public int skipFloor;
}

public class TowerDropCtrl
{
    public string dropId;
    public int difficulty;
}
/// <summary>
/// Here drop is a single entry. GachaSkillTenFeedBack below returns a list instead and has no
/// skillLeftCounter.
/// </summary>
public class GachaSkillFeedBack : ServerFeedBackBase
{
    public DropCtrl drop;
    public int gold;
    public int gems;
		 //排除道具库存数量
    public int repeatCount;
    public int skillLeftCounter;
    public GachaSkillFeedBack()
    { }
}
public class GachaSkillTenFeedBack : ServerFeedBackBase
{
    public List<DropCtrl> drop;
    public int gold;
    public int gems;
    //排除的库存数
    public int repeatCount;
    public GachaSkillTenFeedBack()
    { }
}
public class EatFeedBack : ServerFeedBackBase
{
    public int stamina;//current stamina
    public EatFeedBack()
    { }
}

/// <summary>
/// Raw drop record from the server. ServerDrops.CheckDrop turns lists of these into GameDropCtrl
/// entries, and the explore handler copies drop arrays into new lists before use.
/// </summary>
public class DropCtrl
{
    public int type;
    public string insId;//服务器单独数据的唯一编号（服务器自己用）
    public string id;
    public int count;
    public int str;//命石相关特化等级
    public int ini;//命石相关初始化
    public int aft;//命石相关合成属性
    public int level;
    public DropCtrl()
    { }

    /// <summary>
    /// MemberwiseClone makes a shallow copy; every field is an int or an immutable string, so the
    /// copy shares no mutable state. It returns object, so callers must cast back to DropCtrl.
    /// </summary>
    public object Clone()
    {
        return this.MemberwiseClone();
    }
}

public class SignInFeedBack : ServerFeedBackBase
{
	//每日签到掉落奖励
    public  List<DropCtrl> drop;
    public SignInFeedBack()
    { }
}

//客户端计算掉落后的模板
public class GameDropCtrl
{
    /// <summary>
    /// Unlike DropCtrl's raw int type, this type is the DropType enum, and only id and count are
    /// kept beside it.
    /// </summary>
    public DropType type;
    public string id;
    public int count;
    public GameDropCtrl() { }
}

//强化装备
public class GameEquipStrengthFeedBack: ServerFeedBackBase
{
    //装备强化等级
    public int equipment_strength_level;
    //装备强化CD
    public int equipment_strength_cooldown;
    //战宠优萌币(金币)
    public int gold;
    //剩余多少
    public int gem;
    public GameEquipStrengthFeedBack()
    { }

}

/// <summary>
/// Updated item entries, the new st and sp values and any drops in one result.
/// </summary>
public class UseItemFeedBack: ServerFeedBackBase
{
    public ServerItemCtrl[] update_item_array;
    public int st;
    public int sp;
    public List<DropCtrl> drop;
}
//商城购买
public class MallItemBuyFeedBack : ServerFeedBackBase
{
    public List<DropCtrl> drop;
    //剩余多少
    public int gem;
    public int gold;
}

/// <summary>
/// 访问战斗返回房间信息
/// </summary>
public class ServerBattleResult
{
    public int stamina;
    public int gem;
    public Dictionary<string, LoginBattle[]> waveArrages;
}

/// <summary>
/// Wraps one FriendCtrl in the field friend. TempFriendFeedBack below names it friend_new and adds
/// an array of friend request ids.
/// </summary>
public class TempFriendCtrl : ServerFeedBackBase
{
    public FriendCtrl friend;
    public TempFriendCtrl()
    { }
}

public class TempFriendFeedBack : ServerFeedBackBase
{
    public FriendCtrl friend_new;
    public string[] friend_request_delete;
}

/// <summary>
/// Unlike in TempFriendFeedBack, friend_request_delete here is a single string, not an array.
/// </summary>
public class DegreeFriendFeedBack : ServerFeedBackBase
{
    public string friend_request_delete;
}

public class AddFriendFeedBack  : ServerFeedBackBase
{
    public FriendCtrl friend;

    public AddFriendFeedBack()
    {
    }
}

//附近玩家
public class NearPlayerFeedBack : ServerFeedBackBase
{
    public NearPlayerCtrl[] player;
}

/// <summary>
/// longitude and latitude are doubles, and gender is a string here while ServerRobotCtrl and
/// ServerFriendCtrl use an int.
/// </summary>
public class NearPlayerCtrl
{
    public string name;
    public int level;
    public String roleid;
    public double longitude;
    public double latitude;
    public string gender; 
	public string avatar_id;
}

//培养师
public class ServerEducateFeedBack : ServerFeedBackBase
{
	//卡片数据
    public ServerCardTrainerCtrl train;
    //金币
    public int gold;
    //钻石
    public int gem;
}

/// <summary>
/// Unlike ServerEducateFeedBack, this returns an array of trainer entries and only a gem balance,
/// named gems instead of gem.
/// </summary>
public class ServerEducateAllFeedBack : ServerFeedBackBase
{
    //钻石
    public int gems;
    //卡片数据,返回值根据客户端的pendingTrainerIdx
    public ServerCardTrainerCtrl[] train;
}
//回收
public class ServerEducateEndFeedBack : ServerFeedBackBase
{
    /// <summary>
    /// The finished trainer record; card beside it holds the card's full stats.
    /// </summary>
    public ServerPetEndCtrl train;
    //宠物信息
    public ServerPetCardCtrl card;
}

public class TowerRankFeedBack : ServerFeedBackBase
{
    /// <summary>
    /// 个人排名
    /// </summary>
    public int rank;

    /// <summary>
    /// 排名榜
    /// </summary>
    public List<RankCtrl> towerRankList;
} 
/// <summary>
/// Full card stats. The three skillLocked fields are numbered 2 to 4 while their notes count groups
/// 1 to 3.
/// </summary>
public class ServerPetCardCtrl
{
    public int id;
    public string cardId;
    //卡片等级
    public int level;
    //经验
    public int exp;
    //星级
    public int star;
    //力量
    public int strength;
    //智力
    public int intelligence;
    //技巧
    public int artifice;
    //魔法闪避
    public int mRes;
    //物理闪避
    public int pRes;
    //体力
    public int pt;
    /// <summary>
    /// 卡牌在team中的位置id
    /// </summary>
    public int idx;
    /// <summary>
    /// 潜能——生命
    /// </summary>
    public int ptPotential;
    /// <summary>
    /// 潜能——力量
    /// </summary>
    public int pdPotential;
    /// <summary>
    /// 潜能——智力
    /// </summary>
    public int mdPotential;
    public int initStar;
    public int advLevel;
    /// <summary>
    /// 卡牌技能组1
    /// </summary>
    public int skillLocked2;
    /// <summary>
    /// 卡牌技能组2
    /// </summary>
    public int skillLocked3;
    /// <summary>
    /// 卡牌技能组3
    /// </summary>
    public int skillLocked4;
}
//获取主页面机器人信息情报
public class ServerRobotsFeedBack
{
    //机器人数据
    public List<ServerRobotCtrl> players;
}

public class ServerRobotCtrl
{
    //性别
    public int gender;
    //等级
    public int level;
    //形象
    public int roleType;
    //VIP等级
    public int vipLevel;
    //机器人名
    public string name;
    //机器人Role
    public string roleId;
    //机器人战宠ID
    public string cardId;
}
//战宠潜能培养
public class ServerPotentialFeedBack : ServerFeedBackBase
{
    public string is_use_gem;
    //战宠ID
    public string card;
} 
//战宠培养
public class ServerCultivateFeedBack : ServerFeedBackBase
{
    //毅力当前等级
    public int tenacity_level;
    //毅力当前经验
    public int tenacity_exp;
    //删除数据库数据
    public Dictionary<string,int> delete_dic;
    //破坏当前等级
    public int wreck_level;
    //破坏当前经验
    public int wreck_exp;
    //会心当前等级
    public int critical_level;
    //会心当前经验
    public int critical_exp;
    //挡格当前等级
    public int block_level;
    //挡格当前经验
    public int block_exp;
}

public class ServerChooseFirstPetFeedBack : ServerFeedBackBase
{
    public ServerCardCtrl add_card;
}

//登录
public class ServerLoginFeedBack : ServerFeedBackBase
{
    /// <summary>
    /// logic sever url address , :// delimited , like "192.168.0.13://7654 , :// maybe can't params .
    /// </summary>
    public string logicServer;
    /// <summary>
    /// 玩家是否需要设置昵称
    /// </summary>
    public bool settingNickname;
    /// <summary>
    /// 玩家是否需要设置初始宠物
    /// </summary>
    public bool settingCard;
    /// <summary>
    /// 玩家是否需要设置初始回复
    /// </summary>
    public bool settingRoulette;
    /// <summary>
    /// 1:正常 2:封号
    /// </summary>
    public int status;
    /// <summary>
    ///账号id
    /// </summary>
    public string uid;
    /// <summary>
    /// 封号解封时间
    /// </summary>
    public int bantime;
    /// <summary>
    /// 封号警示语句
    /// </summary>
    public string bancontent;
}

//技能商店刷新
public class ResetSkillListFeedBack {
    /// <summary>
    /// 下一个免费刷新时间cd
    /// </summary>
    public int count;

    /// <summary>
    /// 技能返回ID
    /// </summary>
    public List<string> artLibIds;
}
//成就奖励
public class ServerAchieveAward
{
    //成就长id
    public string currentAchieve;
    //成就重复次数
    public int repeatCount;
    public ServerAchieveAward() { }
}
/// <summary>
/// playerId is an int, and ServerExplore treats 0 as meaning no recommended friend.
/// </summary>
public class ServerFriendCtrl
{
    //名字
    public string name;
    //等级
    public int level;
    //性别
    public int gender;
    //形象
    public int roleType;
    //Roleid
    public int playerId;
    //判断search后有无加好友按钮
    public int status;
    //VIP登记
    public int vipLevel;
    //玩家签名
    public string signature;
    //是否需要点击好友请求
    public bool needRequest;
    //赠送、分配体力判断
    public BlessStateType state;
}

public class EightTwoCtrl
{
    //连续登录了多少天
    public int twoDayCount;
    //如果连续登录了48小，可否领取连续登录奖励
    public bool awardTwoDayBonus;
}

public class EightDayCtrl
{
    //id
    public string id;
    //位置
    public int position;
    //条件是否满足
    public string flag;

}



//培养师的返回值
public class ServerCardTrainerCtrl
{
    /// <summary>
    /// ServerPetEndCtrl below repeats cardEntityId, idx, speed, trainerIdx and hours, and replaces
    /// leftSeconds with id, serverTime and count.
    /// </summary>
    public int cardEntityId;
    public int idx;
    public int leftSeconds;
    public double speed;
    public int trainerIdx;
    public int hours;
}

public class ServerPetEndCtrl
{
    public int id;
    public int cardEntityId;
    public int idx;
    public int serverTime;
    public int count;
    public double speed;
    public int trainerIdx;
    public int hours;
}

public class ServerPlayerData_SignFeedBack
{
    public int count;
    public bool sign;
}

/// <summary>
/// 玩家宝玉升级返回
/// </summary>
public class ServerUpgradeStoneFeedBack : ServerFeedBackBase
{
    public ServerStoneCtrl stone;
    public int gold;
    public int gems;
    public int[] stv;
}
/// <summary>
/// Inventory split into six typed lists; jewel holds ServerCrystalCtrl entries.
/// </summary>
public class ServerPlayerDataPackage
{
    public List<ServerCardCtrl> card;
    public List<ServerEquipmentCtrl> equipment;
    public List<ServerSkillCtrl> skill;
    public List<ServerStoneCtrl> stone;
    public List<ServerItemCtrl> item;
    public List<ServerCrystalCtrl> jewel;
}

/// <summary>
/// 获取固有数据
/// </summary>
public class ServerPlayerDataFeedBack : ServerFeedBackBase
{
    /// <summary>
    /// A single login snapshot holding the player, inventory, cooldowns, quests, social data,
    /// events and many operation settings. Several Op Configs arrays sit beside Op Bean fields with
    /// the same name stem.
    /// </summary>
    public ServerPlayerCtrl player;
    public ServerPlayerDataPackage packages;
    public Dictionary<string, bool> arenaAward;
    public int cooldown;
    public int tired;
    public int slotIndex;
    /// <summary>
    /// The element type that ServerExplore.InitData reads, where type 11 carries the crit count and
    /// type 12 the explore count and cooldown seconds.
    /// </summary>
    public ServerCDCtrl[] cdList;
    public Dictionary<string, ServerCurrentQuestCtrl> questCurrent;
    public Dictionary<string, string> lastStage;
    public Dictionary<string, ServerBattleNormalRecord[]> normalRecord;
    public int[] levelAwardList;
    //每日登录情报
    public ServerPlayerData_SignFeedBack daily;
    //培养师情报
    public ServerCardTrainerCtrl[] trainList;
    public EightTwoCtrl twoDayBonus;
    public List<EightDayCtrl> freshmanBonusList;
    public bool awardTodayFreshmanBonus;
    //好友情报
    public ServerFriendCtrl[] friendList;
    public string[] questAwardList;
    public ServerAchieveAward[] achieveAwardList;
    //签名
    public string signature;

    public string[] awardStageBonusList;
    public string[] awardStageClearList;

    //活动幸运猫信息
    public LuckyCatBean luckycatBean;

    //是否是订阅10连抽
    public bool wasSetting10Li;
    //是否是订阅100连抽
    public bool wasSetting100Li;
    //是否是订阅万连抽
    public bool wasSettingWanLi;
    //是否是订阅无消耗技能等
    public bool wasSettingNormalSkill;
    //技能转动剩余次数
    public int skillLeftCounter;
    //是否需要拨动cd
    public bool wasRouletteCd;
    //是否需要强化cd
    public bool wasEquipmentCd;
    public bool firstTenDrop;
    //照片芯片
    public List<ChipCtrl> cardChipList;
    public List<ChipCtrl> skillChipList;
    public List<ChipCtrl> equipChipList;
    //邪魅狂想情报
    public List<ServerInfectData> infectDataList;
    //邪魅狂想面板Bean
    public List<string> infectAlreadyAwardMessageIdSet;
    public int slotmachineUsedTime;
    public ServerInfectBean infectBean;
    //战功Rank
    public int prestigeRank; 
    //击破Rank
    public int beatRank;
    //战功与击破Bean
    public List<ServerMeritAward> meritAwardList;
    public int merit;
    //邮箱Bean
    public List<ServerEmailInfoCtrl> emailDataList;
    public List<String> alreadyBuyVipBoxList;
    public TowerFeedBack towerLoginMessageBean;
    //引入图鉴活动日志Bean
    public AlmanacLoginCtrl illustrationCBean;
    //回忆之匣是否开通
    public bool wasSettingCombineMedal;
    //回忆之匣回忆之匣碎片Bean
    public ChipCtrl[] medalChipList;
    //回忆之匣注入回忆Bean
    public ServerMedalCtrl[] medalQList;
    //精英讨伐券
    public int elitePlayCount;
    public int protectedLeftTime;
    //玩家有限商品
    public List<ItemLimitCtrl> buyItemLimitedList;
    //玩家角色背包行数
    public PackageInfoCtrl packageSlot;
    //无消耗获取宝石是否订阅
    public bool wasSettingFree100Li;
    //幸运计数
    public int fortuneCount;
    //捕获活动剩余次数Bean
    public LoginPetCaptrue catchLoginBean;
    public PayCardData payCardQBean;
    public int awardFirstPay;
    //玩家抓取排行榜兑换掉落道具
    public List<RankExchange> catchRankExchangeScoreBeans;
    //已进行精英讨伐券购买次数
    public int eliteBuyCount;
    //登录签到Bean
    public MonthSignFeedBack signInBean;
    //今日登录追加Bean
    public AwardCostFeedBack opCostQBean;
    //充值返还
    public AwardChargeFeedBack opChargeQBean;
    //回购商品
    public List<ServerOpBuyFeedBack> opBuyQList;
    //下载送卡片活动
    public List<ServerOpDownloadFeedBack> opDownloadQList;
    public DailyChargeFeedBack dailyChargeBean;
    public OpDoubleConfigs[] opDoubleConfigs;
    public OpDoubleBean opDoubleBean;
    public OpPotQBean opPotQBean;
    public OpPotConfigs[] opPotConfigs;
    //限时商城
    public ChargeGiftFeedBack opStoreQBean;
    //每日优惠Bean
    public BonusFeedBack opBonusBean;
    //轮盘统计Bean
    public LuckyFeedBack opLuckyBean;
    public LuckyAwardFeedBack[] opLuckyAwardBeans;
    //服务器时间
    public String serverTime;
    //玩家金币和经验地点
    public int goldStageCount;
    //活动开放时间区间列表
    public List<OpTimeCtrl> opTimeCList;
    //是否获取过奖励
    public bool wasShare;
    public bool wasComment;
    //玩家最新活动配置页面
    public Dictionary<string, OpDropCtrl[]> opDropConfigs;

    public OpChargeData[] opChargeConfigs;
    public OpCostData[] opCostConfigs;
    public OpDailyChargeData[] dailyChargeConfigs;
    public OpBonusData[] opBonusConfigs;
    public OpLuckyData[] opLuckyConfigs;
    public ChargeGiftData[] opStoreConfigs;
    public OpJplbData[] opJplbConfigs;

    public MagnificentMatch magnificentMatchBean;
    //卡片伙伴列表
    public List<CardPartnerCtrl> cardPartners;
    public ServerPracticeCtrl practice;

    /// <summary>
    /// Two levels of string-keyed maps ending in string values, not interpreted here.
    /// </summary>
    public Dictionary<string, Dictionary<string, string>> jewelMountingMap;

    public OpFirstBackBean opFirstBackQBean;
    public OpPetAdvanceQBean opPetAdvanceQBean;
    public OpPetEvolveQBean opPetEvolveQBean;
    public OpEquipmentStrengthQBean opEquipmentStrengthQBean;
    public OpStoneGoldQBean opStoneGoldQBean;
    public OpMysteryShopBean opMysteryShopBean;
    public OpSkillQBean opSkillQBean;

    public OpSingleBackConfigs[] opSingleBackConfigs;
    public OpFirstBackConfigs[] opFirstBackConfigs;
    public OpMysteryShopConfigs[] opMysteryShopConfigs;
    public OpSkillFreshConfigs[] opSkillFreshConfigs;
    public OpStoneGoldConfigs[] opStoneGoldConfigs;
    public OpPetEvolveConfigs[] opPetEvolveConfigs;
    public OpPetAdvanceConfigs[] opPetAdvanceConfigs;
    public OpEquipmentStrengthConfigs[] opEquipmentStrengthConfigs;
}

public class MagnificentMatch {
    public int playCount;
    public int buyCount;
}
public class CardPartnerCtrl {
    //战宠数据
    public int cardId;
    //第二战宠数据
    public int partnerCardId;
}

//背包空间
public class PackageInfoCtrl {
    public int cardSlot;
    public int skillSlot;
    public int equipSlot;
    public int itemSlot;
}

/// <summary>
/// The time values are strings, not DateTime, so any comparison needs parsing first.
/// </summary>
public class OpTimeCtrl {
    public int type; //1、招募礼包,元素商店 2、充值返还,追加优惠,每日签到,现金采购 3、无偿赠送,追加赠送,玩家兑换,资源进击,每日赠送 4、限时礼包、幸运轮盘
    public String startTime;
    public String endTime;
    public String end;
    public String start;
}

//玩家抓取排行榜兑换掉落道具
public class RankExchange {
    public String dropId;
    public int purchase;
}


/// <summary>
/// 技能升级返回值
/// </summary>
public class ServerUpgradeSkillFeedBack : ServerFeedBackBase
{
    public string id;
    public int exp;
    public int level;
}
/// <summary>
/// Does not derive from ServerFeedBackBase, unlike ServerDownEquipmentFeedBack below, which has the
/// same fields except repeatCount.
/// </summary>
public class ServerUpgrateEquipmentFeedBack
{
    /// <summary>
    ///id
    /// </summary>
    public string id;
    /// <summary>
    /// 装备强化等级.
    /// </summary>
    public int strengthLevel;
    /// <summary>
    /// 用户金币
    /// </summary>
    public int gold;
    /// <summary>
    /// 用户钻石
    /// </summary>
    public int gems;
    /// <summary>
    /// 冷却时间
    /// </summary>
    public int cooldown;
    /// <summary>
    /// 疲劳时间
    /// </summary>
    public int tired;
    /// <summary>
    /// 重复次数
    /// </summary>
    public int repeatCount;
}
public class ServerDownEquipmentFeedBack : ServerFeedBackBase
{
    /// <summary>
    ///装备ID
    /// </summary>
    public string id;
    /// <summary>
    /// 装备强化等级.
    /// </summary>
    public int strengthLevel;
    /// <summary>
    /// 用户金币
    /// </summary>
    public int gold;
    /// <summary>
    /// 用户钻石
    /// </summary>
    public int gems;
    /// <summary>
    /// 冷却时间
    /// </summary>
    public int cooldown;
    /// <summary>
    /// 疲劳时间
    /// </summary>
    public int tired;
}

//卡片强化
public class ServerUpgrateCardFeedBack
{
    public string id;
    public int level;
    public int exp;
}

/// <summary>
/// The new strength cooldown and the remaining gem balance after a reset.
/// </summary>
public class GameEquipmentCoolDownResetFeedBack : ServerFeedBackBase
{
    public int equipment_strength_cooldown;
    public int gem;
}

//邀请码
public class ServerInviteFeedBack : ServerFeedBackBase
{
    //掉落信息
    public  List<DropCtrl> drop;
}

//CDK
public class ServerCDKFeedBack : ServerFeedBackBase
{
    //掉落信息
    public List<DropCtrl> drop;

}
