/*
 * Builds the battle stat block and skill list for a card or monster before a fight. Each InitData
 * overload picks a source: a team slot, a card alone, a card at a given level, or a monster
 * config. It computes base stats from level, star and stage, then, depending on the overload, adds
 * partner, equipment, stone, almanac and medal bonuses onto the same fields. Skills are cloned or
 * created, their effect values are set by CalcSkillEffectVal, and MergeAllSkills packs them into
 * five slots with the self passive first. hp, pe and pi are held as encoded strings behind
 * properties, so every change to them goes through their setters.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Fighter
{
    /// <summary>
    ///     物理闪避
    /// </summary>
    public int dodge;

    /// <summary>
    ///     物理命中
    /// </summary>
    public int hit;

    /// <summary>
    ///     魔智
    /// </summary>
    public int intelligence;

    /// <summary>
    ///     当前血量 拼成字符串后继续加密
    /// </summary>
    private string HP = "0";

    /// <summary>
    ///     当前血量
    /// </summary>
    public int curHp;

    /// <summary>
    ///     魔抗
    /// </summary>
    public int mr;

    /// <summary>
    ///     谋略
    /// </summary>
    public int artifice;

    /// <summary>
    ///     卡牌ID
    /// </summary>
    public string id;

    /// <summary>
    ///     物抗
    /// </summary>
    public int pr;

    /// <summary>
    ///     法防
    /// </summary>
    public int md;

    /// <summary>
    ///     武力
    /// </summary>
    public int strength;

    /// <summary>
    ///     破击
    /// </summary>
    public int pt;

    /// <summary>
    ///     破防
    /// </summary>
    public int wreck;

    /// <summary>
    ///     攻击
    /// </summary>
    public int attack;

    /// <summary>
    ///     物攻
    /// </summary>
    public int pa;

    /// <summary>
    ///     魔攻
    /// </summary>
    public int ma;

    /// <summary>
    ///     物理暴击
    /// </summary>
    public int critical;

    /// <summary>
    ///     物防
    /// </summary>
    public int pd;

    /// <summary>
    ///     坚韧
    /// </summary>
    public int tenacity;

    /// <summary>
    ///     格挡
    /// </summary>
    public int block;

    /// <summary>
    ///     卡牌实例id
    /// </summary>
    public string cardid;

    /// <summary>
    ///     等级
    /// </summary>
    public int level;

    /// <summary>
    ///     卡牌初始星级
    /// </summary>
    public int initStar;

    /// <summary>
    ///     暴击等级
    /// </summary>
    public int criticalLevel;

    /// <summary>
    ///     坚韧等级
    /// </summary>
    public int tenacityLevel;

    /// <summary>
    ///     格挡等级
    /// </summary>
    public int blockLevel;

    /// <summary>
    ///     破防等级
    /// </summary>
    public int wreckLevel;

    /// <summary>
    ///     闪避等级
    /// </summary>
    public int dodgeLevel;

    /// <summary>
    ///     命中等级
    /// </summary>
    public int hitLevel;

    /// <summary>
    ///     卡牌技能
    /// </summary>
    public ServerSkillCtrl[] skSlot;

    /// <summary>
    ///     装备
    /// </summary>
    public List<string> equipSlot;
    /// <summary>
    /// No InitData overload assigns speed; only TraversaMedals and TraversaAlmanacs add to it.
    /// </summary>
    public int speed;
    /// <summary>
    /// immunity and immunityLevel come from card data, or from the monster config with
    /// immunityLevel fixed at 1.
    /// </summary>
    public int immunity;
    public int immunityLevel;
    /// <summary>
    /// Set to the card's stage only for the player's own cards in InitDataNew; TraversaSkills
    /// scales with it, and InitSkillDamage uses it to gate slot 3 and to scale effects.
    /// </summary>
    public int advLevel;
    public int FightPower;
    public int teamIdx;

    /// <summary>
    ///     攻击类型
    /// </summary>
    public eCardAttackType attackType;
    /// <summary>
    /// monsterName takes the card's data.model or the monster's imageId, while name takes the
    /// configured name field.
    /// </summary>
    public string monsterName;
    public string name;
    public string icon;

    /// <summary>
    ///     卡牌属性
    /// </summary>
    public eCardNature nature;

    /// <summary>
    ///     阵营
    /// </summary>
    public QuType quality;

    /// <summary>
    ///     未加入自带被动技能的技能集
    /// </summary>
    public List<GameSkillCtrl> skills;

    /// <summary>
    ///     自带被动
    /// </summary>
    public GameSkillCtrl selfSkill;

    /// <summary>
    ///     把自带被动技能 组装成技能集合
    /// </summary>
    public List<GameSkillCtrl> allSkills;

    /// <summary>
    /// Must be set before InitDataNew runs: when true, level, star, pa and the three core
    /// attributes come from the passed ctrl; when false they come from GameCards.Instance.dic or
    /// ctrl.CardStr/CardIni/CardAft, and skills that cannot be used in fight are removed.
    /// </summary>
    public bool isOtherPlayer;

    /// <summary>
    ///     伙伴加成 攻击
    /// </summary>
    public int partnerAddAttack;

    /// <summary>
    ///     伙伴加成 生命
    /// </summary>
    public int partnerAddHp;

    /// <summary>
    ///     伙伴加成 物抗
    /// </summary>
    public int partnerAddPr;

    /// <summary>
    ///     伙伴加成 魔抗
    /// </summary>
    public int partnerAddMr;

    /// <summary>
    ///     伙伴加成 物攻
    /// </summary>
    public int partnerAddPa;

    /// <summary>
    ///     伙伴加成 魔攻
    /// </summary>
    public int partnerAddMa;

    /// <summary>
    ///     伙伴加成 武力
    /// </summary>
    public int partnerAddStrength;

    /// <summary>
    ///     伙伴加成 智功
    /// </summary>
    public int partnerAddIntelligence;

    /// <summary>
    ///     伙伴加成 谋略
    /// </summary>
    public int partnerAddArtifice;
    /// <summary>
    /// Encoded backing strings for pe and pi, stored in the same form as the hp backing field.
    /// </summary>
    private string m_pe = "0";
    private string m_pi = "0";
    /// <summary>
    /// Starts at 2 and is replaced only by InitData(ClientMonsterCtrl) with the config's type.
    /// </summary>
    public int monstType = 2;

    /// <summary>
    /// Stores value * MainThread.keyVal + 1 as a decimal string and reverses this on read. If
    /// keyVal were 3, setting 100 would store "301", and reading would give (301 - 1) / 3 = 100.
    /// Every hp += therefore decodes, adds and re-encodes. The round trip holds only while value *
    /// keyVal + 1 fits in an int.
    /// </summary>
    public int hp
    {
        get { return (int.Parse(HP) - 1) / MainThread.keyVal; }
        set { HP = (value * MainThread.keyVal + 1).ToString(); }
    }

    /// <summary>
    /// Same encoding as hp, backed by m_pe; InitDataNew resets it to 0.
    /// </summary>
    public int pe
    {
        get { return (int.Parse(m_pe) - 1) / MainThread.keyVal; }
        set { m_pe = (value * MainThread.keyVal + 1).ToString(); }
    }

    /// <summary>
    /// Same encoding as hp, backed by m_pi; the card overloads reset it to 0, and only the monster
    /// overload copies a configured value.
    /// </summary>
    public int pi
    {
        get { return (int.Parse(m_pi) - 1) / MainThread.keyVal; }
        set { m_pi = (value * MainThread.keyVal + 1).ToString(); }
    }

    /// <summary>
    /// Adds luck bonuses for the card whose instance id is in cardid. No InitData overload sets
    /// cardid, so it must be assigned before this call. Each luck entry is split on '_', and its
    /// last part is the id looked up in ClientLuckData. Each earlier part containing "pet" must be
    /// a key of cardDic; otherwise, if it contains "eqp", it must be a key of equipmentDic. Parts
    /// with neither are not checked. For an entry A_B_C, C is looked up, and the bonus applies only
    /// if A and B pass.
    /// </summary>
    public void InitLuck(Dictionary<string, string> cardDic, Dictionary<string, string> equipmentDic)
    {
        var luckIDArray = ClientCardData.Instance.GetClientCardCtrl(cardid).luck;
        foreach (var luckID in luckIDArray)
        {
            var tempArray = luckID.Split('_');
            var tempId = tempArray[tempArray.Length - 1];

            // The luck config is fetched before the requirements are checked, so the lookup also
            // runs for entries that are skipped later.
            var skill = ClientLuckData.Instance.GetLuck(tempId);
            var bistrue = true;
            for (var i = 0; i < tempArray.Length - 1; i++)
            {
                var tempIdex = tempArray[i];
                if (tempIdex.Contains("pet"))
                {
                    if (!cardDic.ContainsKey(tempIdex)) bistrue = false;
                }
                else if (tempIdex.Contains("eqp"))
                {
                    if (!equipmentDic.ContainsKey(tempIdex)) bistrue = false;
                }
            }

            if (!bistrue) continue;
            // A passing entry raises strength, intelligence or artifice by its value; other types
            // add nothing.
            switch ((GameProType)skill.type)
            {
                case GameProType.STRENGTH:
                    strength = strength + skill.value;
                    break;
                case GameProType.INTELLIGENCE:
                    intelligence = intelligence + skill.value;
                    break;
                case GameProType.ARTIFICE:
                    artifice = artifice + skill.value;
                    break;
            }
        }
    }

    /// <summary>
    ///     克制属性
    /// </summary>
    public eCardNature beatNature
    {
        // Looks up the restraint entry for this fighter's nature on every read, so nature must
        // already be set by an InitData overload.
        get { return (eCardNature)ClientRestraint.Instance.GetRestraintCtrl(nature).restraintNature; }
    }

    /// <summary>
    ///     被克制的属性
    /// </summary>
    public eCardNature beBeatNature
    {
        // Reads the same restraint entry as beatNature, but takes the nature that restrains this
        // one.
        get { return (eCardNature)ClientRestraint.Instance.GetRestraintCtrl(nature).beenRestraintNature; }
    }

    /// <summary>
    ///     物理暴击等级
    /// </summary>
    public int critical_level
    {
        // These _level properties wrap the plain level fields. Crystals and medals write to the
        // fields directly, so both names always see the same value.
        get { return criticalLevel; }

        set { criticalLevel = value; }
    }

    /// <summary>
    ///     坚韧等级
    /// </summary>
    public int tenacity_level
    {
        get { return tenacityLevel; }

        set { tenacityLevel = value; }
    }

    /// <summary>
    ///     格挡等级
    /// </summary>
    public int block_level
    {
        get { return blockLevel; }

        set { blockLevel = value; }
    }

    /// <summary>
    ///     破防等级
    /// </summary>
    public int wreck_level
    {
        get { return wreckLevel; }

        set { wreckLevel = value; }
    }

    /// <summary>
    ///     卡牌初始星级
    /// </summary>
    public int init_star
    {
        get { return initStar; }
    }

    /// <summary>
    ///     卡牌技能
    /// </summary>
    public ServerSkillCtrl[] sk_slot
    {
        get { return skSlot; }
    }

    /// <summary>
    ///     入口 队伍 卡牌
    /// </summary>
    /// <param name="ctrl">Ctrl.</param>
    /// <param name="team">Team.</param>
    public void InitDataNew(GameCardCtrl ctrl, GameTeamCtrl team)
    {
        // Full build for a team slot. Base stats come first, then the partner's share and the
        // skill lists. Equipment, stone, almanac and medal bonuses are added last as flat amounts
        // on top of all earlier values.
        attackType = ctrl.attackType;

        int level;
        if (isOtherPlayer)
        {
            level = ctrl.level;
        }
        else
        {
            // GetCardLevel indexes GameCards.Instance.dic by ctrl.id, so the player's own card
            // must be present there.
            level = GetCardLevel(ctrl.id);
        }

        this.level = level;

        int star;
        if (isOtherPlayer)
        {
            star = ctrl.star;
        }
        else
        {
            // Star is baseStar + floor(ctrl.level * 0.4), taken from ctrl itself and not from the
            // looked-up level.
            star = GetCardStar(ctrl);
        }

        initStar = star;

        // The 1.0f factor makes the halving a float division: with level 10, star 3 and
        // formula_pAttack 5, temp = (10 + 15) / 2 = 12.5.
        float temp = 1.0f * (level + star * ClientBaseConfig.Instance.data.formula_pAttack) / 2;

        // attack = (base + growth * temp) * the advance modulus for ctrl.stage, truncated to int.
        attack = (int)((ctrl.data.attack + ctrl.data.attackGrowth * temp) *
                       ClientCardAdvanceData.Instance.GetModulus(ctrl.stage));
        // hp uses its own factor, (level + star * 5) / 2, in place of formula_pAttack. With level
        // 10 and star 3 the factor is 25 before halving. The result is stored through the encoded
        // setter.
        hp = (int)((ctrl.data.hp + ctrl.data.hpGrowth * (level + star * 5) / 2) *
                   ClientCardAdvanceData.Instance.GetModulus(ctrl.stage));
        pd = ctrl.pd;
        md = ctrl.md;
        pt = ctrl.pt;

        // The physical and magic resistances grow linearly with star on top of the base data.
        pr = ctrl.data.pr + ctrl.data.prGrowth * star;
        mr = ctrl.data.mr + ctrl.data.prGrowth * star;

        critical = ctrl.data.critical;
        tenacity = ctrl.data.tenacity;
        block = ctrl.data.block;
        hit = ctrl.data.hit;
        wreck = ctrl.data.wreck;
        dodge = ctrl.data.dodge;

        pa = ctrl.data.pa + ctrl.data.paGrowth * star;
        // ma has no override in the branch below, so it keeps the data value plus star growth.
        ma = ctrl.data.ma + ctrl.data.maGrowth * star;

        immunity = ctrl.data.immunity;
        immunityLevel = ctrl.data.immunityLevel;

        if (isOtherPlayer)
        {
            pa = ctrl.data.pa + ctrl.data.paGrowth * star;
            strength = ctrl.strength;
            intelligence = ctrl.intelligence;
            artifice = ctrl.artifice;
        }
        else
        {
            // Own cards read pa from the GameCards.Instance.dic entry for ctrl.id in place of
            // ctrl.data.
            pa = GameCards.Instance.dic[ctrl.id].data.pa + GameCards.Instance.dic[ctrl.id].data.paGrowth * star;

            strength = ctrl.CardStr;
            intelligence = ctrl.CardIni;
            artifice = ctrl.CardAft;
        }

        if (ctrl.PartnerCard != null)
        {
            var partner = ctrl.PartnerCard;
            // InitFightData fills partner.fighter before its stats are read. Each bonus is 30% of
            // the partner's stat, truncated: a partner attack of 1234 gives (int)370.2 = 370.
            partner.InitFightData();
            var otherAdd = .3f;
            partnerAddAttack = (int)(partner.fighter.attack * otherAdd);
            partnerAddHp = (int)(partner.fighter.hp * otherAdd);
            partnerAddPr = (int)(partner.fighter.pr * otherAdd);
            partnerAddMr = (int)(partner.fighter.mr * otherAdd);
            partnerAddPa = (int)(partner.fighter.pa * otherAdd);
            partnerAddMa = (int)(partner.fighter.ma * otherAdd);
            partnerAddStrength = (int)(partner.fighter.strength * otherAdd);
            partnerAddIntelligence = (int)(partner.fighter.intelligence * otherAdd);
            partnerAddArtifice = (int)(partner.fighter.artifice * otherAdd);
        }
        else
        {
            // The bonuses are fields, so they are zeroed here to keep values from an earlier init
            // of this instance from being added again.
            partnerAddAttack = 0;
            partnerAddHp = 0;
            partnerAddPr = 0;
            partnerAddMr = 0;
            partnerAddPa = 0;
            partnerAddMa = 0;
            partnerAddStrength = 0;
            partnerAddIntelligence = 0;
            partnerAddArtifice = 0;
        }

        // The partner share is folded into the stats, while the partnerAdd fields keep the
        // separate amounts.
        attack = attack + partnerAddAttack;
        hp = hp + partnerAddHp;
        pr = pr + partnerAddPr;
        mr = mr + partnerAddMr;
        pa = pa + partnerAddPa;
        ma = ma + partnerAddMa;
        strength = strength + partnerAddStrength;
        intelligence = intelligence + partnerAddIntelligence;
        artifice = artifice + partnerAddArtifice;


        // Goes through the encoded setters, so the backing strings hold the encoded form of 0.
        pe = 0;
        pi = 0;

        id = ctrl.id;
        // The level stats start at 0 here, so the crystal and medal additions below are the only
        // source of them.
        critical_level = 0;
        tenacity_level = 0;
        block_level = 0;
        wreck_level = 0;

        hitLevel = 0;
        dodgeLevel = 0;
        monsterName = ctrl.data.model;
        name = ctrl.data.name;
        icon = ctrl.data.icon;

        nature = (eCardNature)ctrl.data.nature;
        quality = ctrl.quality;

        // When the self skill is active (isActive == 2), it is dropped, and slot 0 of allSkills
        // stays null.
        selfSkill = ctrl.skill;

        // 如果是 主动技能
        if (ctrl.skill != null && ctrl.skill.isActive == 2)
        {
            selfSkill = null;
        }

        // Skills with an index other than 2 are added as clones. An index-2 skill is kept only
        // when its cardId is non-null, is a key in GameCards.Instance.dic, and that card has stage
        // 8.
        skills = new List<GameSkillCtrl>();
        foreach (var tmpSkill in ctrl.skills)
        {
            if (tmpSkill != null)
            {
                if (tmpSkill.index != 2)
                {
                    skills.Add((GameSkillCtrl)tmpSkill.Clone());
                }
                else
                {
                    if (tmpSkill.cardId != null && GameCards.Instance.dic.ContainsKey(tmpSkill.cardId))
                    {
                        if (GameCards.Instance.dic[tmpSkill.cardId].stage == 8)
                        {
                            skills.Add((GameSkillCtrl)tmpSkill.Clone());
                        }
                    }
                }
            }
        }

        if (!isOtherPlayer)
        {
            // Walks backwards so that each removal does not shift entries that are still to be
            // visited.
            for (var i = skills.Count - 1; i >= 0; i--)
            {
                if (skills[i] != null && skills[i].CanUseInFight == false)
                {
                    skills.Remove(skills[i]);
                }
            }

            // advLevel is set only for own cards; for other players TraversaSkills uses whatever
            // advLevel already held.
            advLevel = ctrl.stage;
        }

        //			这个方法 会按 阶数 将被动效果值 计算好 赋值给 当前被动技能(GameSkillEffectCtrl).currentDamage
        TraversaSkills(skills, advLevel);

        // The self passive is scaled by ctrl.stage, while the list above is scaled by advLevel.
        CalcSkillEffectVal(selfSkill, ctrl.stage);

        // Skills are merged before the stat bonuses, since effect values do not depend on those
        // stats.
        allSkills = MergeAllSkills(selfSkill, skills);

        // team.equipments and team.stones must be non-null lists; null entries inside them are
        // skipped.
        TraversalEquips(team.equipments);
        TraversalStones(team.stones);
        // Almanac and medal bonuses come from global singletons, so every fighter built this way
        // gets the same additions.
        TraversaAlmanacs();

        TraversaMedals();
    }

    public void InitData(GameTeamCtrl team)
    {
        // Uses the team's own card as the source and passes the team on for its equipment and
        // stones.
        var ctrl = team.card;
        InitDataNew(ctrl, team);
    }

    public void InitData(GameCardCtrl ctrl, int level)
    {
        attackType = ctrl.attackType;

        // Star is derived from the given level: level 12 gives 1 + floor(4.8) = 5. This overload
        // does no card lookups and adds no partner, equipment, almanac or medal bonus. Only
        // selfSkill is prepared; the skills list is not rebuilt.
        var star = 1 + Mathf.FloorToInt(level * .4f);
        var avgLvStar = (level + star * ClientBaseConfig.Instance.data.formula_pAttack) / 2;

        initStar = star;

        attack = (int)((ctrl.data.attack + ctrl.data.attackGrowth * avgLvStar) *
                       ClientCardAdvanceData.Instance.GetModulus(ctrl.stage));
        hp = (int)((ctrl.data.hp + ctrl.data.hpGrowth * (level + star * 5) / 2) *
                   ClientCardAdvanceData.Instance.GetModulus(ctrl.stage));

        pd = ctrl.pd;
        md = ctrl.md;
        pt = ctrl.pt;

        pr = ctrl.data.pr + ctrl.data.prGrowth * star;
        mr = ctrl.data.mr + ctrl.data.prGrowth * star;

        critical = ctrl.data.critical;
        tenacity = ctrl.data.tenacity;
        block = ctrl.data.block;
        hit = ctrl.data.hit;
        wreck = ctrl.data.wreck;
        dodge = ctrl.data.dodge;

        // In this overload pa grows with level, not star.
        pa = ctrl.data.pa + ctrl.data.paGrowth * level;

        strength = ctrl.strength;
        intelligence = ctrl.intelligence;
        artifice = ctrl.artifice;
        pi = 0;

        immunity = ctrl.data.immunity;
        immunityLevel = ctrl.data.immunityLevel;

        id = ctrl.id;
        critical_level = 0;
        tenacity_level = 0;
        block_level = 0;
        wreck_level = 0;

        hitLevel = 0;
        dodgeLevel = 0;
        monsterName = ctrl.data.model;
        name = ctrl.data.name;
        icon = ctrl.data.icon;

        nature = (eCardNature)ctrl.data.nature;
        quality = ctrl.quality;

        selfSkill = ctrl.skill;
        // 如果是 主动技能
        if (ctrl.skill != null && ctrl.skill.isActive == 2)
        {
            selfSkill = null;
        }

        CalcSkillEffectVal(selfSkill, ctrl.stage);
    }

    public void InitData(GameCardCtrl ctrl)
    {
        attackType = ctrl.attackType;

        // Own card without a team: level comes from GameCards, and star comes from ctrl.baseStar
        // and ctrl.level.
        var level = GetCardLevel(ctrl.id);
        this.level = level;
        var star = GetCardStar(ctrl);

        var avgLvStar = (level + star * ClientBaseConfig.Instance.data.formula_pAttack) / 2;

        initStar = star;
        attack = (int)((ctrl.data.attack + ctrl.data.attackGrowth * avgLvStar) *
                       ClientCardAdvanceData.Instance.GetModulus(ctrl.stage));
        hp = (int)((ctrl.data.hp + ctrl.data.hpGrowth * (level + star * 5) / 2) *
                   ClientCardAdvanceData.Instance.GetModulus(ctrl.stage));

        pd = ctrl.pd;
        md = ctrl.md;
        pt = ctrl.pt;

        pr = ctrl.data.pr + ctrl.data.prGrowth * star;
        mr = ctrl.data.mr + ctrl.data.prGrowth * star;

        critical = ctrl.data.critical;
        tenacity = ctrl.data.tenacity;
        block = ctrl.data.block;
        hit = ctrl.data.hit;
        wreck = ctrl.data.wreck;
        dodge = ctrl.data.dodge;

        pa = GameCards.Instance.dic[ctrl.id].data.pa + GameCards.Instance.dic[ctrl.id].data.paGrowth * star;

        strength = ctrl.strength;
        intelligence = ctrl.intelligence;
        artifice = ctrl.artifice;
        pi = 0;

        immunity = ctrl.data.immunity;
        immunityLevel = ctrl.data.immunityLevel;

        id = ctrl.id;
        critical_level = 0;
        tenacity_level = 0;
        block_level = 0;
        wreck_level = 0;

        hitLevel = 0;
        dodgeLevel = 0;
        monsterName = ctrl.data.model;
        name = ctrl.data.name;
        icon = ctrl.data.icon;

        nature = (eCardNature)ctrl.data.nature;
        quality = ctrl.quality;

        selfSkill = ctrl.skill;
        // 如果是 主动技能
        if (ctrl.skill != null && ctrl.skill.isActive == 2)
        {
            selfSkill = null;
        }

        // Unlike InitDataNew, almanac and medal bonuses are added before the partner share.
        // Equipment, stones and the skills list are not processed here.
        CalcSkillEffectVal(selfSkill, ctrl.stage);
        TraversaAlmanacs();

        TraversaMedals();

        // Same 30% partner share as in InitDataNew, added after the global bonuses.
        if (ctrl.PartnerCard != null)
        {
            var partner = ctrl.PartnerCard;
            partner.InitFightData();
            var otherAdd = .3f;
            partnerAddAttack = (int)(partner.fighter.attack * otherAdd);
            partnerAddHp = (int)(partner.fighter.hp * otherAdd);
            partnerAddPr = (int)(partner.fighter.pr * otherAdd);
            partnerAddMr = (int)(partner.fighter.mr * otherAdd);
            partnerAddPa = (int)(partner.fighter.pa * otherAdd);
            partnerAddMa = (int)(partner.fighter.ma * otherAdd);
            partnerAddStrength = (int)(partner.fighter.strength * otherAdd);
            partnerAddIntelligence = (int)(partner.fighter.intelligence * otherAdd);
            partnerAddArtifice = (int)(partner.fighter.artifice * otherAdd);
        }
        else
        {
            partnerAddAttack = 0;
            partnerAddHp = 0;
            partnerAddPr = 0;
            partnerAddMr = 0;
            partnerAddPa = 0;
            partnerAddMa = 0;
            partnerAddStrength = 0;
            partnerAddIntelligence = 0;
            partnerAddArtifice = 0;
        }

        attack = attack + partnerAddAttack;
        hp = hp + partnerAddHp;
        pr = pr + partnerAddPr;
        mr = mr + partnerAddMr;
        pa = pa + partnerAddPa;
        ma = ma + partnerAddMa;
        strength = strength + partnerAddStrength;
        intelligence = intelligence + partnerAddIntelligence;
        artifice = artifice + partnerAddArtifice;
    }

    public void InitData(ClientMonsterCtrl ctrl)
    {
        // Monster stats are copied from config as they are, with no level, star or stage formula.
        attackType = (eCardAttackType)ctrl.attackType;
        level = ctrl.level;
        initStar = ctrl.star;
        attack = ctrl.attack;
        hp = ctrl.hp;
        pd = ctrl.pd;
        md = ctrl.md;
        pt = ctrl.pt;
        pr = ctrl.pr;
        mr = ctrl.mr;
        critical = ctrl.critical;
        tenacity = ctrl.tenacity;
        block = ctrl.block;
        wreck = ctrl.wreck;
        hit = ctrl.hit;
        dodge = ctrl.dodge;
        pa = ctrl.pa;
        ma = ctrl.ma;

        strength = ctrl.strength;
        intelligence = ctrl.intelligence;
        artifice = ctrl.artifice;
        pi = ctrl.pi;

        id = ctrl.monsterId;
        critical_level = 0;
        tenacity_level = 0;
        block_level = 0;
        wreck_level = 0;
        monsterName = ctrl.imageId;
        name = ctrl.name;
        icon = ctrl.icon;
        monstType = ctrl.type;

        nature = (eCardNature)ctrl.nature;
        // Monsters get quality ALL and a fixed immunityLevel of 1.
        quality = QuType.ALL;

        immunity = ctrl.immunity;
        immunityLevel = 1;

        skills = new List<GameSkillCtrl>();
        // skillAdvancedArr is indexed in step with ctrl.skill, so it must be at least as long.
        // index keeps the original position i, so skipping an active skill leaves a gap. For
        // MergeAllSkills, i must stay below 4.
        for (var i = 0; i < ctrl.skill.Length; i++)
        {
            var skill = new GameSkillCtrl();
            skill.stage = ctrl.skillAdvancedArr[i];
            // Monster skills are initialised with an empty card entity id and the configured skill
            // level.
            skill.InitData(ctrl.skill[i].id, string.Empty, ctrl.skill[i].level);
            skill.prob = ctrl.skill[i].probability;
            skill.index = i;

            if (skill.isActive != 2)
            {
                skills.Add(skill);
                //					每个技能都 先算出 他的 基础 效果值
                CalcSkillEffectVal(skill, ctrl.skillAdvancedArr[i]);
            }
            else
            {
                //					主动技能的话 跳过
            }
        }

        // Monsters have no self passive, so slot 0 is null.
        allSkills = MergeAllSkills(null, skills);
    }


    /// <summary>
    ///     获取卡牌等级
    /// </summary>
    /// <returns>The card level.</returns>
    /// <param name="id">Identifier.</param>
    public int GetCardLevel(string id)
    {
        // Indexes GameCards.Instance.dic directly, so the id must be present there.
        return GameCards.Instance.dic[id].level;
    }

    /// <summary>
    ///     获取卡牌星级
    /// </summary>
    /// <returns>The card star.</returns>
    /// <param name="id">Identifier.</param>
    public int GetCardStar(string id)
    {
        // Star = baseStar + floor(level * 0.4): baseStar 3 at level 7 gives 3 + floor(2.8) = 5.
        return GameCards.Instance.dic[id].baseStar + Mathf.FloorToInt(GameCards.Instance.dic[id].level * 0.4f);
    }

    public int GetCardStar(GameCardCtrl card)
    {
        // Same formula as above, read from the passed card without a dictionary lookup.
        return card.baseStar + Mathf.FloorToInt(card.level * 0.4f);
    }

    /// <summary>
    ///     处理技能 调用此方法
    /// </summary>
    /// <param name="skills">Skills.</param>
    public void TraversaSkills(List<GameSkillCtrl> skills, int stage)
    {
        // Applies one stage to every skill; an empty list does nothing, and a null list throws
        // when Count is read.
        if (skills.Count > 0)
        {
            foreach (var tmp in skills) CalcSkillEffectVal(tmp, stage);
        }
    }

    /// <summary>
    ///     这个方法 会按 阶数 将被动效果值 计算好 赋值给 当前被动技能(GameSkillEffectCtrl).currentDamage
    /// </summary>
    /// <param name="skill">Skill.</param>
    private void CalcSkillEffectVal(GameSkillCtrl skill, int stage)
    {
        // Each effect gets (fcValue + lvup * skill.level) * the advance modulus for stage. With
        // fcValue 100, lvup 10, level 5 and modulus 1.2, that is 150 * 1.2 = 180. The value is
        // overwritten rather than added to, so repeated calls do not stack. A null skill or a null
        // effect is skipped.
        if (skill != null)
        {
            foreach (var skilleffect in skill.effects)
            {
                if (skilleffect != null)
                {
                    // The base value and per-level growth come from ClientSkillEffectData, keyed
                    // by the effect's fcId.
                    var tmpEffect = ClientSkillEffectData.Instance.dic[skilleffect.fcId];
                    float currentDamage = tmpEffect.fcValue + tmpEffect.lvup * skill.level;
                    currentDamage *= ClientCardAdvanceData.Instance.GetModulus(stage);
                    skilleffect.currentDamage = currentDamage;
                }
            }
        }
    }

    /// <summary>
    ///     设置主动技能、被动技能
    /// </summary>
    /// <param name="fighter">Fighter.</param>
    public void InitSkillDamage(Fighter fighter)
    {
        // Works on the fighter argument, not this instance, and replaces fighter.skills outright;
        // fighter.allSkills is left as it was.
        var skills = new List<GameSkillCtrl>();

        // selfSkillType is null without a self skill, and comparing null with an int is false, so
        // the duplicate-type check below never matches then.
        int? selfSkillType = fighter.selfSkill == null
            ? (int?)null
            : int.Parse(ClientSkillData.Instance.GetClientSkillCtrl(fighter.selfSkill.skillid).type);
        // A continue inside the switch moves on to the next slot in the foreach, so that slot's
        // skill is not built.
        foreach (var cardSkill in fighter.sk_slot)
        {
            switch (cardSkill.idx)
            {
                // Slot 1 needs level 8 or more and must differ in type from the self skill. From
                // level 13, it is also skipped when it shares a type with sk_slot[1].
                case 1:
                    if (fighter.level < 8) continue;

                    var otherSkillType1 = int.Parse(ClientSkillData.Instance.GetClientSkillCtrl(cardSkill.id).type);

                    if (otherSkillType1 == selfSkillType) continue;

                    // sk_slot[1] is the element at array position 1, not the skill whose idx is 1.
                    if (fighter.sk_slot.Length >= 2)
                    {
                        var otherSkillType2 =
                            int.Parse(ClientSkillData.Instance.GetClientSkillCtrl(fighter.sk_slot[1].id).type);

                        if (fighter.level >= 13 && otherSkillType1 == otherSkillType2) continue;
                    }

                    break;
                case 2:
                    if (fighter.level < 13) continue;

                    break;
                case 3:
                    // Slot 3 needs advLevel 8 or more; idx values other than 1 to 3 pass without
                    // any gate.
                    if (fighter.advLevel < 8) continue;

                    break;
            }

            var skillCtrl = new GameSkillCtrl();
            // Level 10 gives 1 + floor(4.0) = 5.
            skillCtrl.level = 1 + Mathf.FloorToInt(fighter.level * .4f);
            skillCtrl.stage = fighter.advLevel;
            // idx 1 to 3 map to index 0 to 2, which MergeAllSkills places in slots 1 to 3.
            skillCtrl.index = cardSkill.idx - 1;
            skillCtrl.skillid = cardSkill.id;

            // Skills that fail StageEnough are dropped before InitData and effect scaling run.
            if (skillCtrl.StageEnough)
            {
                skillCtrl.InitData(cardSkill.id, cardSkill.cardEntityId, cardSkill.level);

                //					把 当前技能效果值(老的方法是根据level,stage ,index去取.总技能效果值应该是在 基础效果值之上增加的)
                CalcSkillEffectVal(skillCtrl, fighter.advLevel);
                skills.Add(skillCtrl);
            }
        }

        fighter.skills = skills;
    }

    public void TraversalEquips(List<GameEquipmentCtrl> equips)
    {
        // Each equipment adds three layers: its main stat chosen by type, its enhancement chosen
        // by plusType, and its crystals. For example, an Attack-type item with plusType hp adds
        // Attack to attack and plusValue to hp. Types not listed add nothing.
        foreach (var equip in equips)
        {
            if (equip != null)
            {
                switch (equip.type)
                {
                    case EquipmentType.Attack:
                        attack += equip.Attack;
                        break;
                    case EquipmentType.Pt:
                        pt += equip.Pt;
                        break;
                    case EquipmentType.PDef:
                        pd += equip.PDef;
                        break;
                    case EquipmentType.MDef:
                        md += equip.MDef;
                        break;
                    case EquipmentType.HP:
                        hp += equip.Hp;
                        break;
                }

                //处理装备属性强化的影响
                switch ((EquipmentAddType)equip.plusType)
                {
                    case EquipmentAddType.attack:
                        attack += equip.plusValue;
                        break;
                    case EquipmentAddType.hp:
                        hp += equip.plusValue;
                        break;
                    case EquipmentAddType.critical:
                        critical += equip.plusValue;
                        break;
                    case EquipmentAddType.tenacity:
                        tenacity += equip.plusValue;
                        break;
                    case EquipmentAddType.block:
                        block += equip.plusValue;
                        break;
                    case EquipmentAddType.wreck:
                        wreck += equip.plusValue;
                        break;
                    case EquipmentAddType.pt:
                        pt += equip.plusValue;
                        break;
                    case EquipmentAddType.pd:
                        pd += equip.plusValue;
                        break;
                    case EquipmentAddType.md:
                        md += equip.plusValue;
                        break;
                }

                //处理装备宝石对战斗的影响
                if (equip.crystals != null)
                {
                    // A null crystals array, or a slot whose crystal is null, adds nothing.
                    // Level-type crystals write directly to the level fields.
                    for (var j = 0; j < equip.crystals.Length; j++)
                    {
                        if (equip.crystals[j].crystal != null)
                        {
                            switch ((GameProType)equip.crystals[j].crystal.type)
                            {
                                case GameProType.ATTACK:
                                    attack += equip.crystals[j].crystal.val;
                                    break;
                                case GameProType.PDEF:
                                    pd += equip.crystals[j].crystal.val;
                                    break;
                                case GameProType.MDEF:
                                    md += equip.crystals[j].crystal.val;
                                    break;
                                case GameProType.PSTRIKE:
                                    pt += equip.crystals[j].crystal.val;
                                    break;
                                case GameProType.CRITICALLV:
                                    criticalLevel += equip.crystals[j].crystal.val;
                                    break;
                                case GameProType.TENACITYLV:
                                    tenacityLevel += equip.crystals[j].crystal.val;
                                    break;
                                case GameProType.BLOCKLV:
                                    blockLevel += equip.crystals[j].crystal.val;
                                    break;
                                case GameProType.WRECKLV:
                                    wreckLevel += equip.crystals[j].crystal.val;
                                    break;
                                case GameProType.HP:
                                    hp += equip.crystals[j].crystal.val;
                                    break;
                            }
                        }
                    }
                }
            }
        }
    }

    public void TraversalStones(List<GameStoneCtrl> stones)
    {
        // Each stone adds its val to the stat chosen by its type; types not listed, and null
        // stones, add nothing.
        foreach (var stone in stones)
        {
            if (stone != null)
            {
                switch (stone.type)
                {
                    case GameProType.ARTIFICE:
                        artifice += stone.val;
                        break;
                    case GameProType.ATTACK:
                        attack += stone.val;
                        break;
                    case GameProType.BLOCK:
                        block += stone.val;
                        break;
                    case GameProType.CRITICAL:
                        critical += stone.val;
                        break;
                    case GameProType.DODGE:
                        dodge += stone.val;
                        break;
                    case GameProType.HIT:
                        hit += stone.val;
                        break;
                    case GameProType.HP:
                        hp += stone.val;
                        break;
                    case GameProType.INTELLIGENCE:
                        intelligence += stone.val;
                        break;
                    case GameProType.MDEF:
                        md += stone.val;
                        break;
                    case GameProType.PDEF:
                        pd += stone.val;
                        break;
                    case GameProType.STRENGTH:
                        strength += stone.val;
                        break;
                    case GameProType.TENACITY:
                        tenacity += stone.val;
                        break;
                    case GameProType.WRECK:
                        wreck += stone.val;
                        break;
                }
            }
        }
    }

    //军功加成
    public void TraversaMedals()
    {
        // Iterates the global medal map, and each non-null entry adds its val to one base or level
        // stat chosen by its type.
        foreach (var tmp in GameMedal.Instance.datas)
        {
            var gameModel = tmp.Value;
            if (gameModel != null)
            {
                switch (gameModel.type)
                {
                    case AttributeAddType.ARTIFICE:
                        artifice += gameModel.val;
                        break;
                    case AttributeAddType.ATTACK:
                        attack += gameModel.val;
                        break;
                    case AttributeAddType.BLOCK:
                        block += gameModel.val;
                        break;
                    case AttributeAddType.BLOCKLV:
                        blockLevel += gameModel.val;
                        break;
                    case AttributeAddType.CRITICAL:
                        critical += gameModel.val;
                        break;
                    case AttributeAddType.CRITICALLV:
                        criticalLevel += gameModel.val;
                        break;
                    case AttributeAddType.DODGE:
                        dodge += gameModel.val;
                        break;
                    case AttributeAddType.HIT:
                        hit += gameModel.val;
                        break;
                    case AttributeAddType.HP:
                        hp += gameModel.val;
                        break;
                    case AttributeAddType.INTELLIGENCE:
                        intelligence += gameModel.val;
                        break;
                    case AttributeAddType.MD:
                        md += gameModel.val;
                        break;
                    case AttributeAddType.PD:
                        pd += gameModel.val;
                        break;
                    case AttributeAddType.PT:
                        pt += gameModel.val;
                        break;
                    case AttributeAddType.SPEED:
                        speed += gameModel.val;
                        break;
                    case AttributeAddType.STRENGHTH:
                        strength += gameModel.val;
                        break;
                    case AttributeAddType.TENACITY:
                        tenacity += gameModel.val;
                        break;
                    case AttributeAddType.TENACITYLV:
                        tenacityLevel += gameModel.val;
                        break;
                    case AttributeAddType.WRECK:
                        wreck += gameModel.val;
                        break;
                    case AttributeAddType.WRECKLV:
                        wreckLevel += gameModel.val;
                        break;
                }
            }
        }
    }

    /// <summary>
    ///     图鉴途径加成 调用完 以后 就能得到 拥有 图鉴所属卡牌属性加成的 卡牌战斗实体
    /// </summary>
    public void TraversaAlmanacs()
    {
        // Each almanac key is cast to AttributeAddType; NONE and unlisted types add nothing.
        foreach (var tmpKey in GameAlmanac.Instance.dic_AddAttributev.Keys)
        {
            var value = GameAlmanac.Instance.dic_AddAttributev[tmpKey];

            switch ((AttributeAddType)tmpKey)
            {
                case AttributeAddType.NONE:
                    break;
                //攻击
                case AttributeAddType.ATTACK:
                    attack = attack + value;
                    break;
                //生命
                case AttributeAddType.HP:
                    hp = hp + value;
                    break;
                //暴击
                case AttributeAddType.CRITICAL:
                    critical = critical + value;
                    break;
                //坚韧
                case AttributeAddType.TENACITY:
                    tenacity = tenacity + value;
                    break;
                //闪避
                case AttributeAddType.DODGE:
                    dodge = dodge + value;
                    break;
                //命中
                case AttributeAddType.HIT:
                    hit = hit + value;
                    break;
                //格挡
                case AttributeAddType.BLOCK:
                    block = block + value;
                    break;
                //破防
                case AttributeAddType.WRECK:
                    wreck = wreck + value;
                    break;
                //速度
                case AttributeAddType.SPEED:
                    speed = speed + value;
                    break;
            }
        }
    }

    /// <summary>
    ///     合并自带被动 和 自己带的技能 组装成需要的技能集合
    /// </summary>
    /// <returns>The all skills.</returns>
    /// <param name="selfSkill">Self skill.</param>
    /// <param name="skills">Skills.</param>
    public List<GameSkillCtrl> MergeAllSkills(GameSkillCtrl selfSkill, List<GameSkillCtrl> skills)
    {
        // Five slots: slot 0 holds the self passive and slots 1 to 4 hold skills with index 0 to
        // 3. When two skills share an index, the later one wins. An index outside 0 to 3 makes the
        // List indexer throw.
        var gameSkillCtrls = new List<GameSkillCtrl>();
        for (var i = 0; i < 5; i++) gameSkillCtrls.Add(null);

        gameSkillCtrls[0] = selfSkill;

        foreach (var skill in skills)
        {
            if (skill != null) gameSkillCtrls[skill.index + 1] = skill;
        }

        return gameSkillCtrls;
    }
}
