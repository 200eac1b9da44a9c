/*
 * Builds one owned card's state from server or config data and derives its stats, fight points and
 * upgrade figures. An InitData overload fills identity, level, stats and skills, then attaches the
 * config entry as data and calls InitCardSkill. One of InitFightData, InitFightDataNew or
 * InitPVPData must run before the defence, HP and fight-point properties are read, because they
 * read fighter. lucks may stay null, which GetLuckyVal treats as no bonus. Level and the three
 * base stats are kept as encoded strings behind int properties, and many values are read live from
 * shared singletons such as GameCards, GameTeam and the client config tables.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 卡模块数据源，用于分装一个gamepet模块用的数据
/// </summary>
public class GameCardCtrl
{
    public string id;
    public string cardId;
    public int allExp;
    private string levelVal;
    public int baseStar;
    public int star = 1;
    public int teamIndex = -1;
    /// <summary>
    /// Stored in levelVal as the text of level*17+1, so level 5 is kept as "86" and read back as
    /// (86-1)/17 = 5. Reading level before it is set makes int.Parse throw on the null string.
    /// </summary>
    public int level
    {
        get { return (int.Parse(levelVal) - 1) / 17; }
        set { levelVal = (value * 17 + 1).ToString(); }
    }
    /// <summary>
    /// 力量
    /// </summary>
    private string strengthVal;
    /// <summary>
    /// Uses the same encoding as level, so strength 12 is held as "205" and decodes to (205-1)/17 =
    /// 12.
    /// </summary>
    public int strength
    {
        get { return (int.Parse(strengthVal) - 1) / 17; }
        set { strengthVal = (value * 17 + 1).ToString(); }
    }
    /// <summary>
    /// 智力
    /// </summary>
    private string intelligenceVal;
    /// <summary>
    /// Same encoding as level and strength.
    /// </summary>
    public int intelligence
    {
        get { return (int.Parse(intelligenceVal) - 1) / 17; }
        set { intelligenceVal = (value * 17 + 1).ToString(); }
    }
    //伙伴卡
    private GameCardCtrl partnerCard;
    public GameCardCtrl PartnerCard
    {
        // Ignores the partnerCard field and asks GameCards for the companion of this instance id
        // on every read. It returns null when no companion id comes back.
        get
        {
            string str = GameCards.Instance.GetCompanion(id);
            if (!string.IsNullOrEmpty(str))
            {
                return GameCards.Instance.dic[str];
            }
            else
            {
                return null;
            }
        }
    }
    /// <summary>
    /// 灵巧
    /// </summary>
    private string artificeVal;
    /// <summary>
    /// Same encoding as level and strength.
    /// </summary>
    public int artifice
    {
        get { return (int.Parse(artificeVal) - 1) / 17; }
        set { artificeVal = (value * 17 + 1).ToString(); }
    }
    public int AddStr
    {
        // This card's current strength minus the base strength in its config entry. AddIni and
        // AddAft do the same for intelligence and artifice.
        get { return this.strength - ClientCardData.Instance.GetClientCardCtrl(cardId).strength; }
    }

    public int AddIni
    {
        get { return this.intelligence - ClientCardData.Instance.GetClientCardCtrl(cardId).intelligence; }
    }

    public int AddAft
    {
        get { return this.artifice - ClientCardData.Instance.GetClientCardCtrl(cardId).artifice; }
    }

    /// <summary>
    /// 前三只宠物：进化技能图标不显示省略号
    /// </summary>
    public bool BeFirstThreePet
    {
        get
        {
            // Uses exact string equality, so only these three cardId values match.
            if (this.cardId.Equals("pet10001_2")
                || this.cardId.Equals("pet10004_2")
                || this.cardId.Equals("pet10007_2"))
            {
                return true;
            }
            return false;
        }
    }
    /// <summary>
    /// 阶段
    /// </summary>
    public int stage;


    /// <summary>
    /// 攻击方式
    /// </summary>
    public eCardAttackType attackType;
    /// <summary>
    /// 进化次数
    /// </summary>
    public int evolveTime;
    /// <summary>
    /// 生命
    /// </summary>
    public int hpValue;
    /// <summary>
    /// 攻击力
    /// </summary>
    public int attackValue;
    /// <summary>
    /// 速度
    /// </summary>
    public int ptValue;
    /// <summary>
    /// 物防
    /// </summary>
    public int pdefValue;
    /// <summary>
    /// 魔防
    /// </summary>
    public int mdefValue;

    public QuType quality;
    public int pd_potential;
    public int md_potential;
    public int pt_potential;

    public int pd_potentialMax;
    public int md_potentialMax;
    public int pt_potentialMax;


    public int potential_all
    {
        get
        {
            // Looks up the potential points from config by quality and current star.
            return ClientBaseConfig.Instance.data.GetPotentialPoint(this.quality, this.star);
        }
    }
    public int pt;
    public int pd;
    public int md;

    public GameSkillCtrl[] skills;
    public GameLuckCtrl[] lucks;
    public ClientCardCtrl data;
    public GameSkillCtrl skill;
    public eCardNature nature;
    public Fighter fighter;

    public bool CanEvolution
    {
        get { return ClientEvolution.Instance.CanEvolution(cardId); }
    }

    public int MaxExp
    {
        // Experience needed to clear the current level at this quality.
        get { return ClientCardExp.Instance.GetNeedExp(quality, level); }
    }

    public int NowExp
    {
        // Progress inside the current level: total exp minus the cumulative exp to reach it. For
        // example, allExp 350 with 300 cumulative gives 50.
        get { return allExp - ClientCardExp.Instance.GetAllExp(quality, level); }
    }

    public int NeedBulletCount
    {
        get { return ClientCardAdvanceData.Instance.GetNeedBulletCount(stage); }
    }

    public int NeedCardCount
    {
        get { return ClientCardAdvanceData.Instance.GetNeedCardNum(stage); }
    }

    public int NeedLevel
    {
        get { return ClientCardAdvanceData.Instance.GetNeedLevel(stage); }
    }

    public string NeedCardID
    {
        get
        {
            return this.cardId;
        }
    }

    public bool StageMax
    {
        get
        {
            // Only a stage of exactly 8 counts as the top stage.
            if (this.stage == 8)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Returns {level, exp within level} after adding addExp. From the current level up to
    /// pet_max_level, it finds the first level whose cumulative threshold exceeds the new total. It
    /// reports the level below that and the remainder over its threshold. For example, with
    /// thresholds 100 at level 5 and 150 at level 6, allExp 90 plus 30 gives 120, so the result is
    /// {5, 20}.
    /// </summary>
    public int[] CheckLevelAndExp(int addExp)
    {
        int levelUpVal = this.allExp + addExp;
        int[] back = new int[2];
        int temp = 0;
        for (int i = this.level; i <= ClientBaseConfig.Instance.data.pet_max_level; i++)
        {
            temp = ClientCardExp.Instance.GetAllExp(this.quality, i);
            if (temp > levelUpVal)
            {
                back[0] = i - 1;
                back[1] = levelUpVal - ClientCardExp.Instance.GetAllExp(this.quality, i - 1);
                //皮卡升级不能大于玩家等级
                if (back[0] >= GamePlayer.Instance.data.playerLevel)
                {
                    back[0] = GamePlayer.Instance.data.playerLevel;
                    back[1] = 0;
                }
                return back;
            }
        }
        // No threshold above the total was found up to max level, so the result is max level with
        // no leftover, still capped by player level.
        back[0] = ClientBaseConfig.Instance.data.pet_max_level;
        back[1] = 0;
        if (back[0] >= GamePlayer.Instance.data.playerLevel)
        {
            back[0] = GamePlayer.Instance.data.playerLevel;
            back[1] = 0;
        }
        return back;
    }
    /// <summary>
    /// 卡牌出售提供的经验值
    /// </summary>
    /// <returns>提供的经验值</returns>
    public int GetOfferExp()
    {
        // A base amount indexed by quality-1, so quality must be at least 1, plus 75% of the
        // cumulative exp for the current level, truncated. Base 50 and cumulative 200 give 50+150
        // = 200.
        int starExp = ClientBaseConfig.Instance.data.pet_star_base_exp[(int)this.quality - 1];
        int levelExp = (int)(ClientCardExp.Instance.GetAllExp(this.quality, this.level) * 0.75f);
        return starExp + levelExp;
    }
    /// <summary>
    /// 卡牌出售提供的技能阅历值
    /// </summary>
    /// <returns>提供的技能阅历</returns>
    public int GetOfferTrp()
    {
        return ClientTrpData.Instance.GetCardTrp(this.level);
    }
    public object Clone()
    {
        // Shallow copy: skills, lucks, data, skill and fighter stay shared with the source, while
        // value fields such as baseStar are copied.
        return base.MemberwiseClone();
    }

    /// <summary>
    /// 获得最高星级
    /// </summary>
    /// <returns></returns>
    public int GetmaxStar()
    {
        return ClientEvolution.Instance.GetLastStar(this.cardId);
    }
    /// <summary>
    /// 初始化卡牌synthesizeCtrl
    /// </summary>
    public void InitData(ServerCardCtrl ctrl)
    {
        this.pt = ctrl.pt;
        // Server pRes and mRes feed pd and md.
        this.pd = ctrl.pRes;
        this.md = ctrl.mRes;

        this.pd_potential = ctrl.pdPotential;
        this.md_potential = ctrl.mdPotential;
        this.pt_potential = ctrl.ptPotential;

        this.allExp = ctrl.exp;
        this.id = ctrl.id;
        this.cardId = ctrl.cardId;
        this.level = ctrl.level;
        this.strength = ctrl.strength;
        this.intelligence = ctrl.intelligence;
        this.artifice = ctrl.artifice;
        this.evolveTime = ctrl.reborn_level;
        this.baseStar = ctrl.reborn_level;
        // Star is reborn_level plus 40% of level rounded down. For example, reborn 2 at level 12
        // gives 2 + floor(4.8) = 6.
        this.star = ctrl.reborn_level + Mathf.FloorToInt(ctrl.level * 0.4f);
        // Server index 0 becomes -1, the value the rest of the class treats as not on a team.
        this.teamIndex = ctrl.idx - 1;

        this.skills = new GameSkillCtrl[3];

        this.stage = ctrl.advLevel;

        // Overwrites the baseStar set from reborn_level above, so baseStar ends as initStar.
        this.baseStar = ctrl.initStar;

        // Without server skills, config skill ids from index 1 on fill slots 0 upward. Index 0 is
        // left for the main skill built in InitCardSkill.
        if (ctrl.skills == null)
        {
            string[] skillIds = ClientCardData.Instance.GetClientCardCtrl(ctrl.cardId).skillId;
            for (int i = 1; i < skillIds.Length; i++)
            {
                this.skills[i - 1] = new GameSkillCtrl();
                this.skills[i - 1].InitData(skillIds[i], i, this.id);
            }
        }
        else
        {
            // Copies the three server slots. Null entries stay null and are skipped by
            // CardSkillVal.
            for (int i = 0; i < 3; i++)
            {
                if (ctrl.skills[i] != null)
                {
                    this.skills[i] = new GameSkillCtrl();
                    this.skills[i].InitData(ctrl.skills[i]);
                }
            }
        }

        ClientCardCtrl data = ClientCardData.Instance.GetClientCardCtrl(cardId);
        // When no config entry exists, quality, nature, data and the main skill are left unset.
        if (data != null)
        {
            this.quality = (QuType)data.quality;
            this.data = data;
            this.attackType = (eCardAttackType)data.attackType;
            // attackValue is seeded from config and then replaced by the formula result two lines
            // later.
            this.attackValue = this.data.attack;
            this.hpValue = GameFormula.Instance.GetHP(this);
            this.attackValue = (int)GameFormula.Instance.GetAttack(this);
            this.nature = (eCardNature)this.data.nature;
            if (this.data.skillId != null && this.data.skillId.Length > 0)
            {
                this.InitCardSkill();
            }
        }
    }

    /// <summary>
    /// 供pvp报名查看调用
    /// </summary>
    /// <param name="ctrl"></param>
    public void InitData(ClientCardCtrl ctrl)
    {
        // Fills only config-driven fields. id, level, stage, allExp and skills stay unset, star
        // keeps its initial 1, and teamIndex keeps -1.
        this.cardId = ctrl.cardId;
        this.strength = ctrl.strength;
        this.intelligence = ctrl.intelligence;
        this.artifice = ctrl.artifice;
        this.data = ctrl;
        this.attackType = (eCardAttackType)ctrl.attackType;
        this.attackValue = (int)GameFormula.Instance.GetAttack(this);
        this.hpValue = GameFormula.Instance.GetHP(this);
        this.nature = (eCardNature)ctrl.nature;
        this.InitCardSkill();
    }

    public void InitCardSkill()
    {
        // The main skill takes star as its level, the current stage, and this card's instance id
        // rather than cardId. data must already be assigned, as both InitData overloads do.
        this.skill = new GameSkillCtrl();
        this.skill.level = this.star;
        this.skill.stage = this.stage;
        this.skill.cardId = this.id;
        if (data.skillId != null && data.skillId.Length > 0)
        {
            this.skill.InitData(this.data.skillId[0]);
        }
    }

    /// <summary>
    /// 初始化卡牌的伙伴
    /// </summary>
    public void InitLuck()
    {
        // Each config luck string becomes a GameLuckCtrl. petId is set before InitLuck because
        // InitLuck copies it into every luck object's selfId.
        string[] chain = this.data.luck;
        this.lucks = new GameLuckCtrl[chain.Length];
        for (int i = 0; i < chain.Length; i++)
        {
            this.lucks[i] = new GameLuckCtrl();
            string str = chain[i];
            this.lucks[i].petId = this.id;
            this.lucks[i].InitLuck(str);
        }
    }

    public int[] GetLuckyVal()
    {
        // Slots are strength, intelligence and artifice. Only open lucks count, and other stat
        // types are ignored.
        int[] back = new int[] { 0, 0, 0 };
        if (this.lucks == null) return back;
        foreach (GameLuckCtrl ctrl in this.lucks)
        {
            if (ctrl.open)
            {
                switch (ctrl.type)
                {
                    case GameProType.STRENGTH:
                        back[0] += ctrl.val;
                        break;
                    case GameProType.INTELLIGENCE:
                        back[1] += ctrl.val;
                        break;
                    case GameProType.ARTIFICE:
                        back[2] += ctrl.val;
                        break;
                }
            }
        }
        return back;
    }

    public void InitFightData()
    {
        this.fighter = new Fighter();
        // A card on a team builds its fighter from that team entry, including its equipment and
        // stones. Otherwise it builds from the card alone.
        if (this.teamIndex != -1)
        {
            this.fighter.InitData(GameTeam.Instance.teams[this.teamIndex]);
        }
        else
        {
            this.fighter.InitData(this);
        }
    }

    public void InitPVPData()
    {
        this.fighter = new Fighter();
        // Passes the card's level explicitly for PvP viewing.
        fighter.InitData(this, this.level);
    }

    /// <summary>
    /// 攻击力 /// (等级+星级（初始星级+努力值/5 5地那1摩德）*公式参数)/2
    /// </summary>
    public int CardBaseAttackVal
    {
        get
        {
            // For example, level 10, star 3 and formula_pAttack 5 give (10+15)/2 = 12.5. Attack
            // 100 with growth 4 then gives 150, which is scaled by the stage modulus.
            float formulaOne = 1.0f * (this.level + this.star * ClientBaseConfig.Instance.data.formula_pAttack) / 2;
            return (int)((this.data.attack + this.data.attackGrowth * formulaOne) * ClientCardAdvanceData.Instance.GetModulus(this.stage));
        }
    }
    /// <summary>
    /// 体力
    /// </summary>
    public int CardBaseHpVal
    {
        get
        {
            // Same shape as the attack value, but star is weighted by a fixed 5 instead of
            // formula_pAttack.
            return (int)((this.data.hp + this.data.hpGrowth * (this.level + this.star * 5) / 2) * ClientCardAdvanceData.Instance.GetModulus(this.stage));
        }
    }

    public int CardNextStageBaseAttackVal
    {
        get
        {
            float formulaOne = 1.0f * (this.level + this.star * ClientBaseConfig.Instance.data.formula_pAttack) / 2;
            // Same as CardBaseAttackVal with the next stage's modulus, for previewing an advance.
            return (int)((this.data.attack + this.data.attackGrowth * formulaOne) * ClientCardAdvanceData.Instance.GetModulus(this.stage + 1));
        }
    }

    public int CardNextStageBaseHpVal
    {
        get
        {
            return (int)((this.data.hp + this.data.hpGrowth * (this.level + this.star * 5) / 2) * ClientCardAdvanceData.Instance.GetModulus(this.stage + 1));
        }
    }

    public int CardAttackVal
    {
        get { return this.fighter.attack; }
    }

    public int CardPartnerAttackVal
    {
        get { return this.fighter.partnerAddAttack; }
    }

    /// <summary>
    /// (	HP X 0.146 + (物防+魔防）*0.6 + (格挡值+韧性值+闪避值)* (0.3*星级+0.06*卡牌等级)     +（物穿+魔穿）*0.03	+（力量+智力+灵巧）*（0.3*星级+0.06*卡牌等级））
    /// 当上阵属性为闪避时，闪避值公式中的“0.3”取值变为0.85），
    /// （副属性2韧性属性值+副主属性3有+（副主属性1格挡属性值+副主属性1力量属性值+副主属性3（2）闪避属性值）*(0.3*星级+0.06*卡牌等级)）*上阵物理属性公式加成
    /// 其中：星级=初始星级+努力值/5(1126确定使用初始星级)，
    /// </summary>
    public int CardDefVal
    {
        get
        {
            // Uses baseStar, not star. For example, baseStar 3 at level 12 gives a = 3 + 4 = 7, so
            // each weighted term is multiplied by 0.3*7 + 0.06*12 = 2.82.
            int a = this.baseStar + Mathf.FloorToInt(this.level * 0.4f);
            return (int)(this.fighter.hp * 0.146F + (this.fighter.pd + this.fighter.md) * 0.6F + this.fighter.tenacity_level + this.fighter.block_level + (this.fighter.dodge + this.fighter.tenacity + this.fighter.block) * (0.3F * a + 0.06 * this.level) + (this.fighter.pr + this.fighter.mr) * 0.03F + (this.fighter.strength + this.fighter.intelligence + this.fighter.artifice) * (0.3F * a + 0.06F * this.level));
        }
    }

    public int CardPartnerDefVal
    {
        get
        {
            // Recomputes the defence formula with the partner's added hp, pr, mr and stats removed
            // and returns CardDefVal minus that. The result is the partner's share. Terms not
            // adjusted, such as pd, md, dodge and block, cancel out.
            int a = this.baseStar + Mathf.FloorToInt(this.level * 0.4f);
            //1126 卡的星级属性加成修改为 卡的初始星级
            int b = (int)((this.fighter.hp - this.fighter.partnerAddHp) * 0.146F + (this.fighter.pd + this.fighter.md) * 0.6F + this.fighter.tenacity_level + this.fighter.block_level + (this.fighter.dodge + this.fighter.tenacity + this.fighter.block) * (0.3F * a + 0.06 * this.level) + (this.fighter.pr - this.fighter.partnerAddPr + (this.fighter.mr - this.fighter.partnerAddMr)) * 0.03F + (this.fighter.strength - this.fighter.partnerAddStrength + (this.fighter.intelligence - this.fighter.partnerAddIntelligence) + (this.fighter.artifice - this.fighter.partnerAddArtifice)) * (0.3F * a + 0.06F * this.level));
            return this.CardDefVal - b;
        }
    }

    public int CardHPVal
    {
        get { return this.fighter.hp; }
    }

    public int CardPartnerHpVal
    {
        get { return this.fighter.partnerAddHp; }
    }

    /// <summary>
    /// 单个怪物的战力
    /// </summary>
    public int CardAllFightPoint
    {
        get
        {
            int b = baseStar + Mathf.FloorToInt(level * 0.4f);
            // Config attackType 0 adds intelligence and 1 adds strength to the artifice term. Any
            // other value adds nothing.
            int attackType = ClientCardData.Instance.GetClientCardCtrl(cardId).attackType;
            int c = 0;
            switch (attackType)
            {
                case 0:
                    c = this.CardIni;
                    break;
                case 1:
                    c = this.CardStr;
                    break;
            }
            int attackRes = (fighter.attack +//攻击力
                            this.fighter.pt +//速度力
                            this.fighter.hitLevel +//命中力
                            this.fighter.criticalLevel +//暴击力
                            this.fighter.wreckLevel +//破击力
                            (int)((this.fighter.hit + this.fighter.critical +
                                  this.fighter.wreck) * (0.3F * b + 0.06F * this.level)) +//（命中值+暴击值+破击值）*（0.3*（初始星级+努力值/5）+0.06*卡牌等级）
                            (int)(this.fighter.pa * 0.05F) +//物魔穿力
                            (int)((this.CardAft + c) * (0.3F * b + 0.06F * this.level)));
            int defRes = this.CardDefVal;

            int skillRes = this.CardSkillVal;

            return attackRes + defRes + skillRes;
        }
    }


    /// <summary>
    /// 初始化战斗数据，获取当前卡牌在队伍中的属性
    /// </summary>
    public void InitFightDataNew()
    {
        this.fighter = new Fighter();
        if (this.teamIndex != -1)
        {
            GameTeamCtrl team = GameTeam.Instance.teams[this.teamIndex];
            // The team's card is copied and its baseStar raised by one on the copy only, so the
            // stored card is unchanged. The fighter is built from the team's card, which is not
            // necessarily this instance.
            GameCardCtrl card = (GameCardCtrl)team.card.Clone();
            card.baseStar++;
            this.fighter.InitDataNew(card, team);
        }
        else
        {
            this.fighter.InitData(this);
        }
    }

    public int CardSkillVal
    {
        get
        {
            // Any exception while summing, such as skills never being assigned, makes the whole
            // value 0.
            try
            {
                int back = 0;
                int a = this.baseStar + Mathf.FloorToInt(this.level * 0.4f);

                float modlus = ClientCardAdvanceData.Instance.GetModulus(stage);
                if (this.skill != null)
                {
                    // Each counted skill adds modulus * skillModlus * (4+a) * 22.5, truncated.
                    // With modulus 1, skillModlus 1 and a = 2, that is 135.
                    back += (int)(modlus * this.skill.skillModlus * (4 + a) * 22.5F);
                }

                for (int i = 0; i < this.skills.Length; i++)
                {
                    // A slot counts only when it is present, usable, unlocked, not SameType and
                    // its stage requirement is met.
                    if (this.skills[i] != null
                        && this.skills[i].CanUse
                        && !this.skills[i].beLock
                        && !this.skills[i].SameType
                        && this.skills[i].StageEnough)
                    {
                        back += (int)(modlus * this.skills[i].skillModlus * (4 + a) * 22.5F);
                    }
                }

                return back;
            }
            catch
            {
                return 0;
            }
        }
    }


    /// <summary>
    /// 卡牌力量属性=初始值+进化卡牌属性+极限成长值+韧性研究属性值+图鉴属性值+幸运属性值+宝石属性值
    /// </summary>
    public int CardStr
    {
        // Every read recomputes the medal array, the luck sums and the stone scan.
        get { return this.strength + GameAlmanac.Instance.GetAddAttributev(AttributeAddType.STRENGHTH) + GameMedal.Instance.GetMedalAddEffectValue()[0] + this.GetLuckyVal()[0] + this.GetStoneAddAttribute(GameProType.STRENGTH); }
    }

    /// <summary>
    /// 卡牌智力属性=初始值+进化卡牌属性+极限成长值+韧性研究属性值+图鉴属性值+幸运属性值+宝石属性值
    /// </summary>
    public int CardIni
    {
        get { return this.intelligence + GameAlmanac.Instance.GetAddAttributev(AttributeAddType.INTELLIGENCE) + GameMedal.Instance.GetMedalAddEffectValue()[1] + this.GetLuckyVal()[1] + this.GetStoneAddAttribute(GameProType.INTELLIGENCE); }
    }

    /// <summary>
    /// 卡牌灵巧属性=初始值+进化卡牌属性+极限成长值+韧性研究属性值+图鉴属性值+幸运属性值+宝石属性值
    /// </summary>
    public int CardAft
    {
        get { return this.artifice + GameAlmanac.Instance.GetAddAttributev(AttributeAddType.ARTIFICE) + GameMedal.Instance.GetMedalAddEffectValue()[2] + this.GetLuckyVal()[2] + this.GetStoneAddAttribute(GameProType.ARTIFICE); }
    }

    /// <summary>
    /// 根据队伍背包的宝石获得对应属性加成
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public int GetStoneAddAttribute(GameProType type)
    {
        // Cards off a team get no stone bonus. Otherwise it sums val over the team's stones of the
        // given type, skipping null slots.
        if (this.teamIndex == -1) return 0;
        int val = 0;
        List<GameStoneCtrl> list = GameTeam.Instance.teams[this.teamIndex].stones;
        foreach (GameStoneCtrl ctrl in list)
        {
            if (ctrl != null && ctrl.type == type)
            {
                val += ctrl.val;
            }
        }
        return val;
    }

    /// <summary>
    /// 获取升星加成单独生命值
    /// </summary>
    public int GetRiseSectionAddHpVal(int baseStar0, int baseStar1)
    {
        // HP difference between two base-star values at the current level and stage, using the
        // CardBaseHpVal formula with star = baseStar + floor(level*0.4). At level 10 the added
        // part is 4, so baseStar 2 and 3 compare star 6 with star 7.
        int a = baseStar0 + Mathf.FloorToInt(this.level * 0.4f);
        int b = baseStar1 + Mathf.FloorToInt(this.level * 0.4f);
        int val0 = (int)((this.data.hp + this.data.hpGrowth * (this.level + a * 5) / 2) * ClientCardAdvanceData.Instance.GetModulus(this.stage));
        int val1 = (int)((this.data.hp + this.data.hpGrowth * (this.level + b * 5) / 2) * ClientCardAdvanceData.Instance.GetModulus(this.stage));
        return val1 - val0;
    }
}
