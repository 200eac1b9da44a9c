/// <summary>
/// Screens are identified by these numbers, not by declaration order. The leading digits group
/// them: 1xxxx main menu, 2xxxx cultivation, 3xxxx bag, 4xxxx activities, 5xxxx skills, 6xxxx pet
/// upgrades, 7xxxx and 9xxxx battles, 8xxxx rewards, 10xxxx other, 11xxxx guild. Some entries sit
/// outside their group's block, so check every existing value before adding one.
/// </summary>
public enum GameUIType
{
    NONE = 0,

    //主菜单
    MainMenu_Bag = 10001,				//背包
    MainMenu_Cultivate = 10002,	    	//宠物养成 
    MainMenu_Team = 10003,				//阵位
    MainMenu_Mall = 10004,				//商店
    MainMenu_EveryDayQuest = 10005,		//每日任务
    MainMenu_Activity = 10006,			//日常活动
    /// <summary>
    /// 10016 and 10018 are unused in this block. Reusing them later would not clash with any name
    /// shown here.
    /// </summary>
    MainMenu_Award = 10017,				//好礼有惊喜
    MainMenu_Contrl = 10008,			//控制台
    MainMenu_Explore = 10009,			//探索
    MainMenu_Rank = 10010,				//体力获得
    MainMenu_FuBen = 10011,				//副本
    MainMenu_Recharge = 10012,			//货币
    MainMenu_PlayerInfo = 10013,	    //基本信息
    MainMenu_Melt = 10014,              //熔炼
    MainMenu_Catch = 10015,             //捕捉
    MainMenu_MainMenu_Change = 10019,   //主菜单转换
    Game_Mall_Mys = 10020,              //神秘商店
    MainMenu_VipPackage = 10021,        //限时礼包
    /// <summary>
    /// 10007 is declared here, after 10021, so the values in this block do not follow source order.
    /// Two names given the same number would become aliases, and duplicate case labels in a switch
    /// would not compile.
    /// </summary>
    MainMenu_Chat = 10007,              //聊天
    MainMenu_GongHui = 10022,           //公会
    MainMenu_GongHuiActivity = 10023,   //公会活动
    MainMenu_Mega           = 10024,    //御灵异变
    MainMenu_Stone = 10025,             //宝石界面

    //养成
    Game_Cultivate_Medal = 20001,		//精灵勋章
    Game_Cultivate_PetEducate = 20002,	//图鉴
    Game_Cultivate_GachaStone = 20003,	//抽宝石
    Game_Cultivate_Train = 20004,	    //特训
    Game_Cultivate_Evolution = 20005,	//进化
    Game_Cultivate_CaptruePet = 20006,	//捕捉宠物
    Game_Cultivate_PetTree = 20007,	    //宠物属性分布
    Game_Cultivate_PetTree2 = 20008,    //宠物属性分布提升
    Game_Cultivate_PetTree3 = 20009,    //宠物属性分布加点
    Game_Cultivate_Adv = 20010,         //宠物进阶

    //背包
    Game_Bag_Equipment = 30001,			//装备背包
    Game_Bag_Pet = 30003,				//通灵背包
    Game_Bag_Stone = 30004,			    //宝石背包
    Game_Bag_Item = 30005,				//道具背包
    Game_Bag_Precious = 30006,			//其他

    //活动
    Game_Activity_Eat = 40001,			//嗷呜大会
    Game_Activity_Invite = 40002,		//邀请好友
    Game_Activity_Eight = 40003,		//8次活动
    Game_Activity_Cat = 40004,			//贪吃猫
    Game_Activity_Slot = 40005,			//梅林游戏机
    Game_Activity_TwoDay = 40006,		//开服活动
    Game_Activity_Sign = 40007,			//每日签到
    Game_Activity_Quest = 40008,	    //成就任务
    Game_Activity_NewCat = 40009,	    //贪吃喵
    /// <summary>
    /// From here to 40030 the text before "其余" names the screen when the csv enables it. Otherwise
    /// the same value serves an operations activity, so one number can mean two screens.
    /// </summary>
    Game_Activity_PayCard = 40010,      //csv开启: 钻石周月卡   其余: 运营活动
    Game_Activity_AwardCost = 40011,    //csv开启: 累计消费     其余: 运营活动
    Game_Activity_AwardCharge = 40012,  //csv开启: 累计充值     其余: 运营活动
    Game_Activity_OpBuy = 40013,        //csv开启: 购买返利     其余: 运营活动
    Game_Activity_DailyCharge = 40014,  //csv开启: 每日充值     其余: 运营活动
                                        //csv开启: 5星好评有礼
    Game_Activity_FiveStar = 40015,     //         touzi_fuli

    Game_Activity_FBShare = 40016,      //FB分享有礼

    Game_Activity_FuLi = 40017,         //csv开启: 削弱特权     其余: 运营活动

    Game_Activity_ZhuanPan = 40018,     //csv开启: 连充转盘     其余: 运营活动

    Game_Activity_PayGift = 40019,      //csv开启: 充值礼包     其余: 运营活动

    Game_Activity_ShuangB = 40020,      //csv开启: 平台双倍     其余: 运营活动

    Game_Activity_ZaJinGuan = 40021,    //csv开启: 砸金蛋       其余: 运营活动

    Game_Activity_SingleReturn = 40022, //csv开启: 单笔返还     其余: 运营活动

    Game_Activity_FirstReturn = 40023,  //csv开启: 首充返还     其余: 运营活动

    Game_Activity_MysteryShop = 40024,  //csv开启: 全民抢购     其余: 运营活动

    Game_Activity_RefSkill = 40025,     //csv开启: 潜能光球     其余: 运营活动

    Game_Activity_PetEvolution = 40026,  //csv开启: 御灵本源     其余: 运营活动

    Game_Activity_PetAdvance = 40027,   //csv开启: 御灵幻化     其余: 运营活动

    Game_Activity_EquipmentEvo = 40028, //csv开启: 战甲魂骨     其余: 运营活动

    Game_Activity_PerformWonder = 40029,    //csv开启: 悬赏妙境  其余: 运营活动

    Game_Activity_HotFixed = 40030,	    //csv开启: 热修复测试   其余: 运营活动

    //技能
    Game_Skill_First = 50001,			//技能第1页
    Game_Skill_Second = 50002,			//技能第2页
    Game_Skill_Reset = 50003,			//洗技能

    //提升
    Game_Pet_First = 60001,				//御灵铸造
    Game_Pet_Second = 60002,			//御灵注入
    Game_Pet_Third = 60003,				//御灵调控
    Game_Pet_Fourth = 60004,			//灵魂之泉
    Game_Pet_Fifth = 60005,				//属性分配
    Game_Two_Speed = 60006,				//二级加速
    Game_Pet_Relove = 60007,		    //宠物重生
    Game_Pet_Upgrade = 60008,	        //宠物升级
    Game_Pet_Potential = 60009,	        //属性加点
    Game_Pet_Stage = 60010,	            //宠物进阶

    //战斗
    Game_EliteBattle = 70001,			//精英战斗
    /// <summary>
    /// The tower screens use their own 9xxxx range, declared among the 7xxxx battle screens.
    /// </summary>
    Game_FuBen_Tower = 90001,			//御灵塔
    Game_FuBen_God = 90002,             //神殿爬塔
    //奖励
    Game_Award_CDK = 80001,				//礼品
    Game_Award_LevelUp = 80002,			//升级
    Game_Award_Quest = 80003,
    Game_Award_InviteFbFriend = 80004,  //邀请好友（打开Facebook_Request_Way界面）

    //其他
    Game_Other_Board = 100001,			//兑换
    Game_Other_Doc = 100002,			//图鉴
    Game_Other_Email = 100003,			//邮件
    Game_Other_Setting = 100004,		//设置
    Game_Other_Book = 100005,			//好友
    Game_Other_DaoGuan = 100006,		//成就
    Game_Other_FightRank = 100007,		//排行
    Game_Other_Friend = 100008,			//好友
    Game_Other_Strategy = 100009,		//战术
    Game_Other_Level_2 = 100010,        //体力界面补货栏

    //挑战
    Game_GoldBattle = 70002,			//金币试炼

    //工会 
    Game_Union_Bless = 110001,
    Game_Union_Contribute = 110002,
    Game_Union_Shop = 110003,
    Game_Union_Boss = 110004,
    Game_Union_Battle = 110005,
    /// <summary>
    /// This belongs to the 6xxxx pet range even though it is declared inside the guild block.
    /// </summary>
    Game_Equip_Change = 60011,

    //粉灵林
    Game_FuBen_HuaLi = 70003,
    //搭档
    Game_Pet_Partener = 60012,
    /// <summary>
    /// Continues the 6xxxx pet range after Game_Equip_Change = 60011. The next free pet value is
    /// 60014.
    /// </summary>
    Game_Pet_Inherit = 60013,
    MainMenu_NewFuBen = 10026,          //新副本
}

public enum GameUpdateState
{
    NOUPDATE = 0,
    CANORNOTUPDATE = 1,
    REQUIREUPDATE = 2,
}
/// <summary>
/// Gender and SexType number the sexes differently (MALE = 1 and M = 1, but FEMALE = 2 and F = 0).
/// Casting one to the other through int turns female into male or into an unnamed value.
/// </summary>
public enum Gender : int
{
    UNKNOW = 0,
    MALE = 1,
    FEMALE = 2,
}

public enum GodUIType
{
    Main,
    Attack,
    MonsterList,
    Other,
    Merit,
    Rank,
    None,
}

/// <summary>
/// The ranks are 0, 8, 9 and 10 with a gap. Casting an int in 1–7 gives a value with no name, which
/// Enum.IsDefined reports as false.
/// </summary>
public enum GuildBodyState
{
    NORMEMBER = 0,       //普通
    ZHANGLAO = 8,        //长老
    FUHUIZHANG = 9,      //副会长
    HUIZHANG = 10,        //会长
}

public enum PELTERIA_SceneManagerType
{
    City,
    FieldMap,
    GoogleMap,
    Pve,
}

public enum HuntTreasureType
{
    ONCE,
    TEN,
}

/// <summary>
/// Implementers receive the TapjoyEvent that raised each call, so one object can handle several
/// events by comparing that argument.
/// </summary>
public interface ITapjoyEvent
{
    void SendEventSucceeded(TapjoyEvent tapjoyEvent, bool contentIsAvailable);
    void SendEventFailed(TapjoyEvent tapjoyEvent, string error);
    void ContentIsReady(TapjoyEvent tapjoyEvent, int status);
    void ContentDidAppear(TapjoyEvent tapjoyEvent);
    void ContentDidDisappear(TapjoyEvent tapjoyEvent);
    void DidRequestAction(TapjoyEvent tapjoyEvent, TapjoyEventRequest tapjoyEventRequest);
}

public enum IconAppearDir
{
    Up,//各ICON横向分布
    Left,//各ICON纵向分布
}

/// <summary>
/// As with the other groups, each value equals the number in its name, so a cast to int yields 39,
/// 59, 79 or 100.
/// </summary>
public enum InfectGroupType
{
    Group39 = 39,
    Group59 = 59,
    Group79 = 79,
    Group100 = 100,
}
public enum InfectQualityType
{
    Normal = 2,
    Elite = 3,
    Rare = 4,
}
public enum InfectTriggerType
{
    none = 0,
    fight=1,
    explore=2,
}
/// <summary>
/// There is no 0 entry, so an unset ItemType field holds 0, which matches no item.
/// </summary>
public enum ItemType
{
    treasure = 1, //钻石
    protect = 2,
    stamina = 3,  //体力
    sp = 4,       //SP
    arena_count = 5,
    key = 6, //特训卡钥匙
    medium = 7, //普通媒介
}

/// <summary>
/// Values are written out explicitly, so reordering these lines does not change any number.
/// </summary>
public enum ItemUseType
{
    Milk = 0,
    Bread = 1,
    GoldKey = 2,
    SilverKey = 3,
    CuprumKey = 4
}
public enum JianTouDir
{
    left,
    right,
    up,
    bottom,
}

/// <summary>
/// GameUIDepth is the lowest depth for the GameUI layer, while UI = 10 is a separate value. The two
/// are not meant to be added together.
/// </summary>
public enum LayerType
{
    UI = 10,
    GameUIDepth = 25,//GameUI层下的最低深度 GameUI层的基准深度定义为 GameUI.cs 中的GameUIDepth
}
public enum LeaveMsg
{
    TBPlatformLeavedDefault = 0,
    TBPlatformLeavedFromLogin = 1,
    TBPlatformLeavedFromUserCenter = 2,
    TBPlatformLeavedFromUserPay = 3,
}
public enum LoginTimeType
{
    Login,
    Seconds,
    Hours,
    Day,
    Month,
    Year,
}

public enum LuckyObjType
{
    Card = 0,  //御灵
    Skill = 1, //技能
    Equipment = 2    //装备
}

/// <summary>
/// Values are positional. Add new prompts at the end, or any stored or compared int moves to a
/// different prompt.
/// </summary>
public enum MessageBoxType
{
    MESSAGEBOX_NOT_ENOUGH_POWER,             //体力不足
    MESSAGEBOX_NOT_ENOUGH_GEM,               //钻石不足
    MESSAGEBOX_NOT_ENOUGH_GOLD,              //金币不足
    MESSAGEBOX_NOT_ENOUGH_TRAINPOINT,        //特训币不足
    MESSAGEBOX_RESOLVE_EQUIPMENTINTEAM,      //分解出战装备提示
    MESSAGEBOX_RESOLVE_SKILLINTEAM,          //分解出战技能提示
    MESSAGEBOX_RESOLVE_PETINTEAM,            //分解出战御灵提示
    MESSAGEBOX_FRIEND_DELETE,                //删除好友
    MESSAGEBOX_FRIEND_ADD,                   //添加好友
    MESSAGEBOX_FRIEND_MAX,                   //好友超过上线
    MESSAGEBOX_FRIEND_NOTFOUND,              //找不到好友
    MESSAGEBOX_PET_MAX,                      //御灵达到上限
    MESSAGEBOX_PET_SELL,                     //御灵售卖提示
    MESSAGEBOX_PET_RELOVE,                   //御灵重生提示
    MESSAGEBOX_PET_UPDATE,                   //御灵升级
    MESSAGEBOX_PET_NONE,                     //没有此御灵
    MESSAGEBOX_PET_TOOMANY,                  //重生菜单的御灵超过上限
    MESSAGEBOX_PET_CONFIRMRESOLVE,           //分解确认提示
    MESSAGEBOX_PET_GETPOINT,                 //御灵特训之后，拿属性点提示， 
    MESSAGEBOX_EQUIP_MAX,                    //装备达到上限
    MESSAGEBOX_EQUIP_SELL,                   //装备售卖提示
    MESSAGEBOX_SKILL_MAX,                    //技能达到上限
    MESSAGEBOX_SKILL_SELL,                   //技能售卖提示
    MESSAGEBOX_ERROR_CONNECT,                //不能直接连接ERROR界面
    MESSAGEBOX_TEAM_CLOSE,                   //阵位背包关闭
    MESSAGEBOX_IN_BAN,                       //角色被封禁
    SET_ERROR_AVATOR,                        //添加出错账户信息
    MESSAGEBOX_RANK_LEVEL,                   //排名界面等级未达提醒
    MESSAGEBOX_RANK_CANTGET,                 //排名界面没有排名奖励提醒
    MESSAGEBOX_BAG_TOOMUCH,                  //数量过多 有单独的书
    MESSAGEBOX_NET_TIMEOUT,                  //超时
    MESSAGEBOX_NET_LOGOUT,                   //登出
    MESSAGEBOX_NET_NOTCONNECT,               //没有连接
    MESSAGEBOX_CHIP_EQUIPNOTENOUGH,          //芯片不足,装备芯片
    MESSAGEBOX_CHIP_SKILLNOTENOUGH,          //芯片不足,技能芯片
    MESSAGEBOX_CHIP_PETNOTENOUGH,            //芯片不足,御灵芯片
    MESSAGEBOX_GACHA_NEEDGEMTOOPEN,          //钻石超发跳转提醒
    MESSAGEBOX_GACHA_LEVELNOTENOUGHTOSKILL,  //技能抽取等级不足

}

public enum MiaoMiaoZhaoCaiType
{
    ONCE,
    MULTI,
}

/// <summary>
/// Water and Flame share numbers with POWER (3, 4), but Super is 5 here and 6 there. A direct cast
/// between the two does not keep the element.
/// </summary>
public enum MonProperty
{
    None = 0,
    Posion = 1,
    Natural = 2,
    Water = 3,
    Flame = 4,
    Super = 5,
    General = 6,
}

public enum MoneyType
{
    Gold = 0,      //普通货币
    Gem = 1,        //VIP货币
}

public enum MonsterStyle
{
    Close,
    Range,
}

public enum MoveDirection
{
    Up,
    Down
}

public enum MoveType
{
    Run,
    Idle,
}

/// <summary>
/// Parameterless callback. Invoking a null instance throws NullReferenceException, so callers test
/// before calling.
/// </summary>
public delegate void NetworkHandler();

public enum NewPlayerHelpUIChooseType
{
    BAG_PAT_FIRST,
    BAG_EQUIP_FIRST,
    BAG_SKILL_FIRST,
    BAG_SKILL_SECOND,
    BAG_STONE_FIRST,
    BAG_PET_FIRST_EDUCATE,
    UPGRADE_PAT_FIRST,
    UPGRADE_EQUIP_FIRST,
    UPGRADE_SKILL_FIRST,
    UPGRADE_STONE_FIRST,
}

/// <summary>
/// Every value here is implicit, so each name's number is its position. Inserting a name shifts
/// every later one, including T2000 and T3000, for any code that keeps or compares the number.
/// </summary>
public enum NoobGuidanceName
{
    NULL,

    T1001, //玩家名字修改
    T1003, //第一次点击技能界面
    T1004, //技能的技能介绍
    T1005, //返回背包
    T1006, //御灵背包
    T1008, //返回背包
    T1009, //装备背包
    T1010, //返回背包
    T1011, //宝石背包
    T1012, //返回背包

    T1100, //培养界面
    T1101, //进化界面
    T1102, //加速界面
    T1103, //开启加速
    T1104, //返回培养界面
    T1105, //自动选择材料
    T1106, //点击合成
    T1107, //返回培养界面
    T1108, //设置战斗队伍
    T1110, //装备提升界面
    T1111, //装备强化界面
    T1112, //装备强化喂食材料
    T1113, //点击强化按钮
    T1114, //技能提升界面
    T1115, //技能提升喂食
    T1116, //点击技能强化按钮
    T1117, //宝石升级界面
    T1118, //宝石升级喂食材料
    T1119, //点击宝石升级按钮
    T1120, //完成提升引导 返回第一页

    //不要修改
    T2000, //战斗2000
    /// <summary>
    /// T2000 and T3000 come last so that appending before them is the only change that renumbers
    /// them.
    /// </summary>
    T3000, //战斗3000
}

/// <summary>
/// Values 1–5 match QuType.BAI..CHENG, so an int cast between the two keeps the same colour.
/// QuType's other values (0, 6–11) have no name here.
/// </summary>
public enum ObjQuality
{
    BAI = 1,
    LV = 2,
    LAN = 3,
    ZI = 4,
    CHENG = 5,
}

/// <summary>
/// Same null rule as the other parameterless callbacks. Calling it while it is unset throws.
/// </summary>
public delegate void OnEndCallback();

public struct OpBonusData
{
    public string id;
    public string startTime;
    public string endTime;
    public int level;
    public string dropId;
    public string info;
}

public struct OpChargeData
{
    public string id;
    public string startTime;
    public string endTime;
    public string dropId;
    public string info;
    public int level;
}

public struct OpCostData
{
    public string id;
    public string startTime;
    public string endTime;
    public string dropId;
    public string info;
    public int level;

}

public struct OpDailyChargeData
{
    public string id;
    public string startTime;
    public string endTime;
    public int charge;
    public string dropId;
    public string info;
    public int level;
}

/// <summary>
/// A default instance has dropType and count at 0 and dropId null.
/// </summary>
public struct OpDropCtrl
{
    public int dropType;
    public string dropId;
    public int count;
}

/// <summary>
/// Values are explicit and 18–19 are skipped after SkillFresh. New types should take unused numbers
/// rather than fill by position.
/// </summary>
public enum OpTimeType
{
    CHARGE = 0,         //充值
    COST = 1,           //消费
    BUY = 2,            //购买
    DailyCharge = 3,    //每日充值
    Bonus = 4,          //5星好评有错
    Lucky = 5,          //幸运池
    Gift = 6,           //礼品
    JiPinGift = 7,      //极品礼包
    Pot = 8,            //潜能光球
    Double = 9,         //双倍掉落
    SingleBack = 10,    //单笔返还
    FirstBack = 11,     //首充返还
    MyStory = 12,       //我的故事
    Stone = 13,         //宝石
    PetEvo = 14,        //御灵本源
    PetAdv = 15,        //宠物进阶
    Equipment = 16,     //装备
    SkillFresh = 17,    //技能刷新
    /// <summary>
    /// The jump from 17 to 20 means the values are not contiguous, so looping from 0 to a count
    /// will hit unnamed values.
    /// </summary>
    StoneCombine=20,    //宝石合成
    DailyCost = 21,     //每日消费
    GroupBuy = 22    ,  //团购
    Lottery = 23,       //转盘大抽奖
}

public enum OpenGodRankInfoType
{
    Dps,
    Prestige
}

/// <summary>
/// Item = 7 has no counterpart in MonProperty, where 7 is unnamed.
/// </summary>
public enum POWER
{
    NONE = 0,
    Metal = 1,
    Wood = 2,
    Water = 3,
    Flame = 4,
    Mud = 5,
    Super = 6,
    Item = 7,
}

public enum PartyType
{
    Player = 0,
    Enemy = 1
}

public enum PayCardType
{
    GEM = 0,
    WEEK = 1,
    MONTH = 2,
}

/// <summary>
/// Positional values again. New bag modes belong at the end if the int is kept anywhere.
/// </summary>
public enum PetBagType
{
    TEAM,       //选择队伍
    PETBAG,     //御灵背包
    UPDATEMAIN, //提升主御灵
    UPDATEOTHER,//提升配料御灵
    TRAIN,      //特训界面
    RESOLVE,    //分解界面
    Educate,    //图鉴
    SELL,       //出售界面
    MELT,       //熔炼界面
    ADV,        //进阶界面
    MELTDOWN,   //熔炼材料
    EVOLUTION,  //进化
    MEGA,       //御灵异变 在进化界面中的异变分支
    STONE,      //宝石镶嵌界面
    INHERITMAIN, //继承方
    INHERITDEPUTY, //被继承方
}

public enum PetGachaState
{
    Free = 0,
    PayCd,
    PayNoChance
}
/// <summary>
/// Every field except head is a string. A default instance has them all null, so read ret, error
/// and value only after checking for null.
/// </summary>
public struct PkgResponse
{
    public string tag;
    public string cmd;
    public string ret;
    public string error;
    public Head head;
    public string value;
}

/// <summary>
/// The three idle poses occupy 0–2. An int index in [0, 3) selects one of them without touching
/// Move.
/// </summary>
public enum PlayerAnimState
{
    Idle1 = 0, //翻书
    Idle2 = 1, //转圈
    Idle3 = 2, //发呆
    Move = 3,
    /// <summary>
    /// nullState is 4 rather than 0, so default(PlayerAnimState) is Idle1, not nullState.
    /// </summary>
    nullState = 4,
}

public struct PlayerFeedBack
{
    public int cmd;
}

public enum PotentialType
{
    PT,
    PD,
    MD
}
public enum PracticeType
{
    Wreck=0,
    Tenacity=1,
    Block=2,
    Critical=3
}
public enum PriceType
{
    Gem,
    Gold,
}

/// <summary>
/// ALL = 0 and the values above 5 exist only in this enum, and they cannot be cast back to
/// ObjQuality as named values.
/// </summary>
public enum QuType
{
    ALL = 0,
    BAI = 1,
    LV = 2,
    LAN = 3,
    ZI = 4,
    CHENG = 5,
    PEIYANG_RED = 6,
    PEIYANG_GREEN = 7,
    EDUCATE_RED = 8,
    EDUCATE_LV = 9,
    TEN = 10,  //限定御灵 ID1开头
    HEI = 11,   //异变御灵
}
public enum QuestCompleteType
{
    ZHANSHENGGUANQIA = 1,
    NPCTALK = 2,
    CHONGZHI = 3,
    SHIJIEFAYAN = 4,
    TIANJIAHAOYOU = 5,
    GOUMAIDAOJU = 6,
    JINGJICHANGSHENGLI = 7,
    LEIJITONGGUAN = 8,
}
public enum QuestKind
{
    DANCI = 0,
    CHONGFU = 1,
    MEIRI = 2,
    DENGJI = 3
}
public enum QuestPriceType
{
    KAPAI = 0,   //神魔卡牌
    DAOJU = 1,   //道具
}
public enum QuestType
{
    ZHUXIAN = 0,
    CHENGJIU = 1
}
public enum RemindCtrlType
{
    None = 0,
    Slot = 1,
    Sign = 2,
    Eat = 3,
    Eight = 4,
    Invite = 5,
    Cat = 6,//猫头
    Email = 7,
    TwoDay = 8,
    LevelUp = 9,
    QuestAward = 10,
    God = 11,
    PayCard = 12,
    Friend=13,
    PetGacha=14,
    PetEducate=15,
    LimitedPackages=16,
    Self=17,
}
public enum RemindType
{
    Activity,
    Team,
    Award,
    Other,
    FuBen,
    Mall,
    PetEducate,
}
public struct RequestData
{
    public int id;
    public int friend_id;
    public int create_date;
    public string content;
}

/// <summary>
/// Copying this struct copies the reference to request, not the array. Both copies see the same
/// elements. In a default instance the array is null, not empty.
/// </summary>
public struct RequestFriendFeedBack
{
    public RequestData[] request;
    public int _msg;
}

/// <summary>
/// Per the comments, the states run NORMAL → WAITINGCONFIRM → CONFIRMED.
/// </summary>
public enum ResetState
{
    NORMAL,         //正常
    WAITINGCONFIRM, //洗点中（等待确认)
    CONFIRMED       //洗点完成（发送确认）
}

public enum ResourcesType
{
    SKILLMOD = 1,   //技能MOD
    PETMOD = 2,     //御灵MOD 
    SKILLICON = 3,  //技能ICON
    SKILLNAME = 4,  //技能名称
    PETICON = 5,    //御灵ICON
    EQUIPICON = 6,  //装备ICON
    ITEMICON = 7,   //其他物品ICON
}

/// <summary>
/// The whole Response is passed in one argument. A null handler throws on invoke.
/// </summary>
public delegate void ResponseHandler(Response feedback);

public enum ResultType
{
    Damage,
    Heal,
    State
}

/// <summary>
/// As with the other replies, ids is null in a default instance and shared between copies.
/// </summary>
public struct SearchFriendIdsFeedBack
{
    public int[] ids;
    public int _msg;
}

public enum SendMessageType
{
    message=0,
    privateChat=1
}

public struct ServerData
{
    public string mName;
    public string mValue;
}

public enum ServerStateType
{
    New = 0,
    Normal = 1,
    Full = 2,
    Wait = 3,
    Stop = 4
}

public enum ServerUrlType
{
    Login,
    Cnd,
    Logic,
    First,
    Pay,
    Chat
}
/// <summary>
/// Uses F = 0, M = 1, which does not line up with Gender beyond male.
/// </summary>
public enum SexType
{
    F = 0,
    M = 1,
}

public enum SkType
{
    Active=1,
    Passive=2,
    SxActive=3,
}
public enum SkillBagType
{
    BAG,                        //背包
    TEAM,                       //显示选择队伍
    CHOOSEMAIN,                 //只提升主技能(队伍中的技能)
    CHOOSEOTHER,                //只提升配料技能
}
public enum SkillChooseType
{
    TeamChoose,
}
public enum SkillEffectTarget
{
    None = 0,
    Friend_All = 1,             //全体己方目标
    Enemy_All = 2,              //全体敌方目标
    Self = 3,                   //自己
    Friend_Lowest_Hp = 4,       //HP最低的己方
    Enemy_Column = 5,           //战场上的所有纵向目标
    Enemy_Row = 6,              //战场上的横向目标
    Enemy_Random_Three = 7,     //随机3个敌方目标
    Friend_Random_Three = 8,    //随机3个己方目标
    Primary = 9,                //主目标
    Enemy_Primary_Behind_One = 10,//主目标背后的一个敌方目标
    Friend_All_But_Self = 11,   //除自己之外的所有己方目标
    Friend_Around = 12,         //身边的己方目标
    Enemy_Highest_DefEnhance = 13,//敌方能力上升最大值
    Friend_Column = 14,         //己方纵向即同一列
    Damage_From = 15,           //伤害来自
    Enemy_Lowest_Hp = 16,       //敌方HP最低这个
    ETC = 17,                   //其他的(服务器控制)
}
public enum SkillEffectTeam
{
    NONE,
    SELF,
    OTHER,
}
public enum SkillEffectType
{
    Fc_0=0,//无效果
    Fc_1=1,//属性攻击
    Fc_2=2,//恢复HP
    Fc_3=3,//几率攻击
    Fc_4=4,//防御力上升
    Fc_5=5,//ATT上升
    Fc_6=6,//吸收ATT
    Fc_7=7,//吸收DEF
    Fc_8=8,//吸收ACT
    Fc_9=9,//吸收MAT
    Fc_10=10,//成长HP
    Fc_11=11,//几率能力上升
    Fc_12=12,//替换效果
    Fc_13=13,//降低下次攻击伤害
    Fc_14=14,//降低下次受到攻击伤害
    Fc_15=15,//反弹攻击方
    Fc_16=16,//必定暴击
    Fc_17=17,//必定暴击后减次数
    Fc_18=18,//宠物本身属性加成物理防御%
    Fc_19=19,//宠物本身属性加成命中
    Fc_20=20,//宠物本身属性加成暴击
    Fc_21=21,//宠物本身属性加成魔法防御%
    Fc_22=22,//宠物本身属性加成固定伤害
    Fc_23=23,//宠物本身属性加成吸血%
    Fc_24=24,//宠物本身属性加成闪避%
    Fc_25=25,//宠物本身属性加成HP%
    Fc_26=26,//宠物本身属性加成DEF%
    Fc_27=27,//宠物本身属性加成ATT%
    Fc_28=28,//宠物本身属性加成速度
    Fc_29=29,//宠物本身属性加成魔法伤害
    Fc_30=30,//宠物特性加成免疫无效果条件
    Fc_31=31,//宠物特性加成免疫指定特能
    Fc_32=32,//必定物防降低几率
    Fc_33=33,//必定魔防降低几率
    Fc_34=34,//将对方无效化
    Fc_35=35,//放技能增加次数
    Fc_36=36,//效果生效次数减少
    Fc_37=37,//反击打断几率
    Fc_38=38,//作用目标改变
    Fc_39=39,//替换伤害
    Fc_40=40,//受技能增加次数
    Fc_41=41,//火焰的气息效果（1.1倍攻击力的伤害，有20%概率中毒，不消耗行动力）
    Fc_42=42,//大地的气息（无条件回避所有中毒效果）
    Fc_43=43,//海洋的气息（1.2倍的回复量治疗2个己方HP最低的精灵，不消耗行动力）
    Fc_44=44,//第一个提升化装时间的被动  比如 少一回合进入才能发动 少二回合   这里具体就是统计出多少次以后再释放技能
    Fc_45=45,//火焰的怒涛效果(1.2倍攻击力的伤害，不消耗行动力)
    Fc_46=46,//大地的怒涛（主动攻击目标会造成灼烧，受到灼烧的精灵不消耗行动力 目前等同于80.5、80.1）
    Fc_47=47,//海洋的怒涛（随机与对手血量低的效果交换）
    Fc_48=48,//猛攻的玩家所造成的暴击伤害增加到1.7倍（猛攻的必杀技  目前等同于80.9）
    Fc_49=49,//造成沉默或者遗忘状态下，3回合后会清除该状态（石化Buff消失之后会清除该状态  目前等同于80.10）
    Fc_50=50,//麻痹可以无视目标的特性魔防（闪电亲和 目前等于火焰吐息 75.4）
    Fc_51=51,//猛攻将造成敌方后侧的一列伤害 original（原始）
    Fc_52=52,//持续伤害传递的特殊效果大寒流 original
    Fc_53=53,//毒素过渡效果之心 original
    Fc_54=54,//大地的怒涛（主动攻击目标会造成灼烧，受到灼烧的精灵不消耗行动力）
    Fc_55=55,//石之裂痕（毁坏己方，对手与其属性不同的先发，额外追加对手5%的最大HP）
    Fc_56=56,//第二个提升化装时间的被动  比如第一次提升少一回合 第二次少第二回合
    Fc_57=57,//第三个提升化装时间的被动  比如前两次提升后加速提升  50.1效果
    Fc_58=58,//反击时增加特殊攻击效果
    Fc_59=59,//按照阵亡精灵数量提升攻击伤害
    Fc_60=60,//火焰的洗礼（技能持续时间+3回合，攻击力+50）
    Fc_61=61,//大地的坚毅（回复量增加375，物防击+50）
    Fc_62=62,//海洋的神秘（方向谁特殊是效果增加1回合）
    Fc_63=63,//最后实现的技能替换效果  属性专用
    Fc_64=64,//持续伤害次数减少
    Fc_65=65,//持续伤害效果降低10%
    Fc_66=66,//回合减少
    Fc_67=67,
    Fc_68=68,
    Fc_69=69,
    Fc_70=70,
    Fc_71=71,
    Fc_72=72,
    Fc_73=73,
    Fc_74=74,
    Fc_75=75,
    Fc_76=76,
    Fc_77=77,//火焰的震动效果，攻击力+75，但攻击力防御有一定的随机因素
    Fc_78=78,//狠毒的沉默效果
    Fc_79=79,//猛力的沉默效果
    Fc_80=80,//猛攻效果会降低暴击致死率，但会增加3内持续伤害效果，伤害为目标攻击力75
    Fc_81=81,//遗忘效果会清除目标身上所有的能力上升效果
    Fc_82=82,//麻痹效果会消除对方正面效果
    Fc_83=83,//敌人持续伤害于Tex.攻击力成正比
    Fc_84=84,//持续伤害执行时，如果敌我不属性，则敌方HP将增加73点
    Fc_85=85,//持续伤害执行时，如果敌我相邻，则敌方HP将增加73点
    Fc_86=86,//石化会使敌方HP+100
    Fc_87=87,//灼烧会使敌方HP+100
    Fc_88=88,//持续伤害伤害增加0.5倍攻击力
    Fc_89=89,//毒素会使敌方血量按比例减少
    Fc_90=90,//毒素会使敌方血量减少
    Fc_91=91,//附加给我方后侧两列精灵闪避状态
    Fc_92=92,//将会减少敌方一列后侧精灵的惊闪概率
    Fc_93=93,//将会提升我方增加击、物防提升效果20%
    Fc_94=94,//迷惑效果发动时消除敌方嘲讽状态
    Fc_95=95,//火焰的神格（对任何属性的精灵都无效果 替换对方技能为79.9）
    Fc_96=96,//大地的本质（对任何属性的精灵都无效果 替换对方技能为79.10）
    Fc_97=97,//海洋的真理（增加全部己方距离最近的精灵1.5倍本身属性的回复量，回复32点HP）
    Fc_98=98,//效果提升倍数应用
    Fc_99=99,//赠送状态
    Fc_100=100,//即死
    Fc_101=101,//引爆挑选持续效果
    Fc_102=102,//被动属性效果转大地凝视饲料
}

public enum SkillPosition
{
    LOCAL = 0,    //原地
    MID = 1,      //中部
    FACE = 2,     //脸部
}

/// <summary>
/// players and enemys are arrays inside a value type. Copies share them, and a default instance
/// holds null for both.
/// </summary>
public struct StageFeedBack
{
    public int stage_id;
    public int width;
    public int height;
    public int scene_id;
    public BattlePlayerDataFeedBack[] players;
    public BattleEnemyDataFeedBack[] enemys;
    public int _msg;
}

public struct StageInfoFeedBack
{
    public int stageId;
    public int taskId;
    public int energy;
    public int _msg;
}

public struct StatusFeedBack
{
    public int status;//-1代表离机
    public int _msg;
}

/// <summary>
/// stoneid and id are separate strings and neither is derived from the other here. A default
/// instance has both null, with exp and level at 0.
/// </summary>
public struct Stone
{
    public string stoneid;
    public string id;
    public int exp;
    public int level;
}

public enum StoneBagType
{
    BAG,                //选择背包
    TEAM,               //选择队伍
    UPDATEOTHER,        //升级宝石的材料宝石
    UPDATEMAIN,         //升级宝石
}

public enum StoneFromType
{
    GachaStone,         //抽宝石
    BagUpgradeStone,    //宝石背包升级宝石
    BagChooseStone,     //宝石界面升级宝石
    UIStone,            //宝石界面
}

public enum StoneType
{
    PT,                 //物理锻造
    PDEF,               //物理防护
    MDEF,               //法术防护
    STRENGTH,           //臂力
    INTELLIGENCE,       //智慧
    ARTIFICE,           //巧计
    CRYSTAL,            //水晶
}
public enum StoneUIType
{
    BAG,
    GACHA
}

/// <summary>
/// The pixel size is carried only by DescriptionAttribute. ToString() gives the name (SIZE_320X50),
/// so reading "320x50" needs reflection on the field.
/// </summary>
public enum TapjoyDisplayAdSize
{
    /// <summary>
    /// Name and description must stay in step by hand, because nothing links the text to the name.
    /// </summary>
    [System.ComponentModel.DescriptionAttribute("320x50")]
    SIZE_320X50,
    [System.ComponentModel.DescriptionAttribute("640x100")]
    SIZE_640X100,
    [System.ComponentModel.DescriptionAttribute("768x90")]
    SIZE_768X90
}

public enum TapjoyViewType
{
    OFFERWALL,
    FULL_SCREEN_AD,
    VIDEO_AD
}

public struct TeamFormationFeedBack
{
    public int index;
    public int newId;
}

public struct TempEquipFeedBack
{
    public ServerEquipmentCtrl[] datas;
}
/// <summary>
/// Parameterless. Invoking an unset handler throws.
/// </summary>
public delegate void ThreadHandler();


public enum ThreadType
{
    PetEducate_AddExp,
    PetEducate_RefreshUI,
    Gacha
}

public struct TimeFeedBack
{
    public int time; // -1代表上线 0代表离线 1代表在线
    public int _msg;
}

/// <summary>
/// Keys start at 1 and have no 0 entry. An unset field therefore matches no counter.
/// </summary>
public enum TimeRefType
{
    EIGHT_AWARD = 1, //免费抽奖
    BATCH_BECKON = 2, //免费召唤
    ARENA_COUNT = 3, //竞技场挑战次数
    PROTECTED_BUY_COUNT = 4, //护盾购买次数
    STAGE_COUNT = 5, //副本可挑战次数
    STAGE_BUY_COUNT = 6, //副本可购买次数
    FREE_CD_COUNT = 7, //自动挑战次数
    DIALY_TASK = 8, //每日任务
    PAY_CARD = 9, //每日领取钻石卡
    MIAOMIAO_COUNT = 10,
    CLIMB_TOWER_RESET = 11, //爬塔扫荡
    INFECT_PRESTIGE_AND_BEATHP_RESET = 12,
    ART_LIB_REFRESH_COUNT = 13,
    TRAIN_CARD_HALT_COUNT = 14, //特训暂停次数
    ITEM_BUY_COUNT = 15, //道具购买次数
    CATCH_PET_RESET = 16, //捕捉御灵重置次数
    ELITE_BATTLE_COUNT = 17, //精英战斗次数
    FILL_ENERGY_COUNT = 18, //体力补足次数
    SIGN_IN_EVERYDAY = 19, //签到次数
    INFECT_ENERGY_BY_EVERY_HOURS = 20, //每4小时体力补测
    DAILY_CHARGE = 21, //每日充值 (减少操作次数 由服务器点击奖励领取)
}

public enum TowerPanelType
{
    StartPanel,                 //开始界面
    SuccessPanel,               //成功界面
    ListPanel,                  //界面列表
}

/// <summary>
/// Values are the numbers given, not ranks 1–4, so ONE cast to int is 30, not 1.
/// </summary>
public enum TowerRankType
{
    ONE = 30,
    TWO = 50,
    THREE = 70,
    FOUR = 100,
}

public enum TreasureBoxType
{
    GoldBox,
    SilverBox,
    CuprumBox
}
public enum UIInputEnum
{
    BEGINDRAG,
    DRAG,
    ENDDRAG,
}
public enum UITeamState
{
    FREE,       //1： 可以被点击
    CLOSE,      //2： 不能被点击
    FULL,       //3： 显示充满字样界面
}

public enum UIWinType
{
    MAIN,
    BACK,
}

public enum UpdateType
{
    STONE,
    PET
}
/// <summary>
/// Register is 0, so an unset UserState reads as Register, not Login.
/// </summary>
public enum UserState
{
    Register,
    Login,
}

public enum ViewFormationType
{
    PlayerRank,
    TowerRank
}

public enum WWWState
{
    NONE = 0,
    OK = 1,
    ERROR = 2,
}

public enum WayPointType
{
    WayPoint,
    BattlePoint,
    CityPoint,
}

public enum ZipType
{
    Zip2D,
    Zip3D,
}

public enum eAccountType
{
    eNone = 0,
    ePlayer = 1,
    eTryer = 2,
}

public enum eActionType
{
    MOVEFORWARD,
    ANIMATION,
    BUFF,
    ATTACK,
    HIT,
    WAIT
}

/// <summary>
/// Starts at 1. A default value of 0 is not NORMAL.
/// </summary>
public enum eCaptrueBallType
{
    NORMAL = 1,
    SENIOR = 2,
    MASTER = 3
}

public enum eCaptrueGridType
{
    PUTONG = 1,     //普通
    COST = 2,       //神卡
    VIP = 3,        //VIP
}

public enum eCardAttackType
{
    M = 0,
    P = 1
}

public enum eCardDistanc
{
    eNear = 1,      //近
    eFar = 2,       //远
    eAoe = 3,       //群体
}

/// <summary>
/// Numbering starts at None = 1, so default(eCardNature) is 0 and has no name. An unset field of
/// this type is not None.
/// </summary>
public enum eCardNature
{
    None = 1,       //无
    eNatureDu = 2,
    eNatureCao = 3,
    eNatureShui = 4,
    eNatureHuo = 5,
    eNatureChao = 6,
    eNaturePu = 7,
}

/// <summary>
/// Each value equals the number in its name, so a cast to int gives Progress50 → 50 directly.
/// </summary>
public enum eDailyQuestProgressType
{
    Progress20 = 20,
    Progress50 = 50,
    Progress80 = 80,
    Progress100 = 100,
}

public enum eDailyQuestType
{
    TypeBattlePVE = 1,      //战胜1次副本    MainMenu_FuBen_PVE
    TypeBattleElite = 2,    //战胜1次精英战斗 MainMenu_FuBen_Elite
    TypeBattlePVP = 3,      //战胜1次竞技场  MainMenu_FuBen_PVP
    TypeInfec = 4,          //进行3次感染体战斗   MainMenu_FuBen_Pest
    TypeBattleMedal = 5,    //胜利3次奖牌副本 MainMenu_FuBen_Medal 
    TypeStone = 6,          //强化宝石1次 Cultivate_Beijingshi_Stone
    TypeTower = 7,          //挑战御灵塔1次 MainMenu_FuBen_Tower
    TypeExplore = 8,        //打捞3次御灵   MainMenu_Ocean_Box
    TypePetTrain = 9,       //特训1次 Cultivate_Beijingshi_Train
    TypePetPotential = 10,  //培养1次 Cultivate_Beijingshi_FuMo
    TypeEquipUpgrade = 11,  //升级装备1次   Cultivate_Beijingshi_Equip
}

/// <summary>
/// eNone = 0 makes the default value of this type a named "nothing dropped".
/// </summary>
public enum eDrop
{
    eNone = 0,
    eCard = 1, //御灵
    eSkill = 2, //技能
    eEquip = 3, //装备
    eItem = 4, //道具
    eStone = 5, //宝石
    eGem = 6,   //水晶
    eST = 7,    //体力
    eSP = 8,    //U贝壳
    eExp = 9,   //御灵经验
    eMoney = 10, //金币
    eSkillChip = 11, //技能芯片
    eEquipmentChip = 12, //装备芯片
    eCardChip = 13, //御灵芯片
    eTrp = 14, //特训币
}
public enum eEmailType
{
    eFriendRequest = 1,
}

public enum eEndPointsMode
{
    AUTO,
    AUTOCLOSED,
    EXPLICIT,
}

public enum eEnhancementCardError
{
    eNone = 0,           //没有错误
    eMoneyNotEnough = 1, //钱没有足够
}
