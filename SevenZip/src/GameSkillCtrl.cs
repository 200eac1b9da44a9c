/*
 * Represents one skill, either a card's slot skill or a standalone or PVP skill, set up by one of
 * the InitData overloads. Most properties read the ClientSkillData entry for skillid on every
 * access. prob and level are cached on first read and can be overwritten. index is the zero-based
 * slot and drives the unlock, reset and fight checks against the owning card in GameCards.
 * InitEffect turns the table's result ids into GameSkillEffectCtrl objects using the current level
 * and stage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GameSkillCtrl
{
    public bool lockedPVP;
    public string id;
    public string skillid;
    public string cardId;
    public GameSkillEffectCtrl[] effects;
    public int refCount;
    //卡牌进阶属性
    public int stage;

    public GameSkillCtrl()
    { 
    }

    /// <summary>
    /// GameTools' not-defined sentinels mark prob and level as not yet computed.
    /// </summary>
    private float m_prob = GameTools.NODEFINEFLOAT;
    private int m_level = GameTools.NODEFINEINT;

    public string EF_01 { get { return ClientSkillData.Instance.dic[skillid].EF_01; } }
    public string name { get { return ClientSkillData.Instance.dic[skillid].name; } }
    public eCardNature nature { get { return (eCardNature)ClientSkillData.Instance.dic[skillid].nature; } }
    public string type { get { return ClientSkillData.Instance.dic[skillid].type; } }
    /// <summary>
    /// A skillid missing from the table gives BAI here, and isActive returns 2 for it, which
    /// CanUseInFight treats as unusable.
    /// </summary>
    public QuType quality { get { if (ClientSkillData.Instance.dic.ContainsKey(skillid)) return (QuType)ClientSkillData.Instance.dic[skillid].quality; else return QuType.BAI; } }
    public string icon { get { return ClientSkillData.Instance.dic[skillid].icon; } }
    public int cooldown { get { return ClientSkillData.Instance.dic[skillid].cooldown; } }
    public float prob
    {
        get
        {
            if (m_prob == GameTools.NODEFINEFLOAT)
            {
                m_prob = ClientSkillData.Instance.dic[skillid].probability;
            }
            return m_prob;
        }
        set
        {
            m_prob = value;
        }
    }
    public int isActive { get { if (!ClientSkillData.Instance.dic.ContainsKey(skillid)) return 2; return ClientSkillData.Instance.dic[skillid].isActive; } }
    string m_desc
    {
        get
        {
            return ClientSkillData.Instance.dic[skillid].desc;
        }
    }
    /// <summary>
    /// Expands placeholders like GameSkill.GetSkillDesc, but CheckDesc scales each value by this
    /// skill's level.
    /// </summary>
    public string desc
    {
        get
        {
            String newDesc = m_desc;
            while (true)
            {
                if (newDesc.Contains("<"))
                {
                    newDesc = CheckDesc(newDesc);
                }
                else
                {
                    return newDesc;
                }
            }
        }
    }
    /// <summary>
    /// Computed once from the owning card as baseStar plus floor(level × 0.4): baseStar 2 at card
    /// level 8 gives 2 + 3 = 5. A cardId missing from GameCards returns 0 without caching, so a
    /// later read tries again. A null cardId caches 0.
    /// </summary>
    public int level
    {
        get
        {
            if (m_level == GameTools.NODEFINEINT)
            {
                if (cardId != null)
                {
                    if (!GameCards.Instance.dic.ContainsKey(cardId))
                    {
                        return 0;
                    }
                    m_level = GameCards.Instance.dic[cardId].baseStar + Mathf.FloorToInt(GameCards.Instance.dic[cardId].level*0.4f);
                }
                else
                {
                    m_level = 0;
                }
            }
            return m_level;
        }
        set
        {
            m_level = value;
        }
    }
    public string[] result { get { return ClientSkillData.Instance.dic[skillid].result; } }
    public bool beLock { 
        get
        {
            // Card-owned skills ask ServerCard using the 1-based slot, index + 1; skills without a
            // card use lockedPVP.
            if (cardId != null && !cardId.Equals(string.Empty))
            {
                return ServerCard.Instance.dic[cardId].beSkillLocked(index +1);
            }
            else
            {
                return lockedPVP;
            }
        }
    }
    //是否可以解锁
    public bool CanUnLock
    {
        get
        {
            // Slots 0 and 1 unlock at card level 8 and 13, and slot 2 at stage 8. Unknown cards,
            // empty ids and any other index give false.
            switch (index)
            {
                case 0:
                    if (cardId != null && !cardId.Equals(string.Empty)) if (GameCards.Instance.dic.ContainsKey(cardId)) if (GameCards.Instance.dic[cardId].level >= 8) return true;
                    break;
                case 1:
                    if (cardId != null && !cardId.Equals(string.Empty)) if (GameCards.Instance.dic.ContainsKey(cardId)) if (GameCards.Instance.dic[cardId].level >= 13) return true;
                    break;
                case 2:
                    if (cardId != null && !cardId.Equals(string.Empty)) if (GameCards.Instance.dic.ContainsKey(cardId)) if (GameCards.Instance.dic[cardId].stage >= 8) return true;
                    break;
            }
            return false;
        }
    }

    /// <summary>
    /// Zero-based slot; it stays -1 until an InitData overload sets it, which matches none of the
    /// slot cases.
    /// </summary>
    public int index = -1;


    public void InitData(ServerSkillCtrl skill)
    {
        id = skill.id;
        skillid = skill.artId;
        // The server's idx is 1-based. Effects are built only when the skill id is in the table;
        // otherwise effects is left unset.
        index = skill.idx - 1;
        cardId = skill.cardEntityId;
        refCount = skill.count;

        if (ClientSkillData.Instance.dic.ContainsKey(skillid))
        {
            // cardId is assigned above first because InitEffect reads level, which caches its
            // value from the card on first read.
            InitEffect(result, skillid);
        }
        else
        {

        }
    }

    public void InitData(string skillId, int index, string cardId)
    {
        this.skillid = skillId;
        this.index = index - 1;
        this.cardId = cardId;
        // Effects are built only for a non-empty cardId; an unknown skill id is just logged.
        if (ClientSkillData.Instance.dic.ContainsKey(skillid))
        {
            if (!cardId.Equals(string.Empty))
            {
                InitEffect(result, skillid);
            }
        }
        else
        {
            UnityEngine.Debug.LogError("Have error skill--->" + skillid);
        }
    }

    /// <summary>
    /// Like GameSkill's version but adds lvup × level: fcValue 20 and lvup 5 at level 3 give 35.
    /// </summary>
    private String CheckDesc(String _desc)
    {

        int leftPanhIndex = _desc.IndexOf("<");
        int rightPanhIndex = _desc.IndexOf(">");
        String temp = _desc.Substring(leftPanhIndex+1, rightPanhIndex-leftPanhIndex-1);
        String[] arr = temp.Split(',');
        String fcid = arr[0];
        int value =(int) (ClientSkillEffectData.Instance.dic[fcid].fcValue + ClientSkillEffectData.Instance.dic[fcid].lvup * level);
        String result = _desc.Replace("<" + temp + ">", value.ToString());
        return result;
    }

    public void InitData(String skillId)
    {
        ClientSkillCtrl skill = ClientSkillData.Instance.dic[skillId];
        this.skillid = skillId;
        InitEffect(skill.result, this.skillid);
    }

    public void InitData(String skillId,String cardId, int level)
    {
        ClientSkillCtrl skill = ClientSkillData.Instance.dic[skillId];
        this.skillid = skillId;
        // level is set before InitEffect, so the effects use this level rather than one derived
        // from the card.
        this.level = level;
        this.cardId = cardId;
        InitEffect(skill.result, this.skillid);
    }

    /// <summary>
    /// Each effect gets level and stage before its Init, because Init computes currentDamage from
    /// them. stage is whatever this object holds at the time, 0 unless set.
    /// </summary>
    public void InitEffect(string[] result,string skillId)
    {
        effects = new GameSkillEffectCtrl[result.Length];
        for (int i = 0; i < result.Length; i++)
        {
            effects[i] = new GameSkillEffectCtrl();
            effects[i].level = level;
            effects[i].stage = stage;

            String fcid = result[i];
            effects[i].fcId = fcid;
            effects[i].Init(fcid);
        }
    }

    public bool CanReset
    {
        get
        {
            // Only slots 0 and 1 can be reset, and only once the owning card reaches stage 2. The
            // card must exist in GameCards or the lookup throws.
            if (index == 0 ||index == 1)
            {
                GameCardCtrl card = GameCards.Instance.dic[cardId];
                if (card.stage >= 2)
                {
                    return true;
                }
            }
            return false;
        }
    }

    public bool CanUse
    {
        get
        {
            // Only slot 2 is restricted, needing card stage 8; every other slot passes.
            if (index == 2)
            {
                GameCardCtrl card = GameCards.Instance.dic[cardId];
                if (card.stage < 8)
                {
                    return false;
                }
            }
            return true;
        }
    }

    public bool CanUseInFight
    {
        get
        {
            // Checks run in order and the first failure decides: inactive in the table, locked,
            // card too low for the slot, same type as the card's own skill, or quality above the
            // stage limit. Skills without a cardId skip the level check.
            if (isActive == 2)
            {
                return false;
            }
            if (beLock)
            {
                return false;
            }
            if (cardId != null && !cardId.Equals(string.Empty) && !LevelOrStageEnough)
            {
                return false;
            }
            if (SameType)
            {
                return false;
            }
            if (!StageEnough)
            {
                return false;
            }
            return true;
        }
    }

    public bool LevelOrStageEnough
    {
        get
        {
            if (cardId == null || cardId.Equals(string.Empty))
            {
                return false;
            }
            if (!GameCards.Instance.dic.ContainsKey(cardId))
            {
                return false;
            }
            GameCardCtrl card = GameCards.Instance.dic[cardId];
            if (card == null)
            {
                return false;
            }
            switch (index)
            {
                case 0:
                    if (card.level >= 8)
                    {
                        return true;
                    }
                    break;
                case 1:
                    if (card.level >= 13)
                    {
                        return true;
                    }
                    break;
                case 2:
                    if (card.stage >= 8)
                    {
                        return true;
                    }
                    break;
                default:
                    break;
            }
            return false;
        }

    }

    public bool SameType
    {
        get
        {
            // Applies to slot 0 only. It is true when the card's main skill has this type, or when
            // its second skill does and the card is at level 13, the level at which slot 1 opens.
            if (index == 0 && cardId != null && !cardId.Equals(string.Empty) && GameCards.Instance.dic.ContainsKey(cardId))
            {
                GameCardCtrl card = GameCards.Instance.dic[cardId];
                if (card.skill != null && card.skill.type.Equals(type))
                {
                    return true;
                }
                if (card.skills.Length > 1 && card.skills[1] != null && card.skills[1].type.Equals(type) && card.level >= 13)
                {
                    return true;
                }
            }
            return false;
        }
    }

    public bool StageEnough
    {
        get
        {
            // Passes when this skill's quality is at most the limit ClientSkillLimit gives for the
            // stage and slot. With a card, the card's stage is used; otherwise this object's stage
            // field is.
            int currentQuality = ClientSkillData.Instance.GetClientSkillCtrl(skillid).quality;
            
            if (cardId != null && !cardId.Equals(""))
            {
                int stage = GameCards.Instance.dic[cardId].stage;
                int enoughQualitity = ClientSkillLimit.Instance.GetSkillQuality(stage, index);
                if (currentQuality <= enoughQualitity)
                {
                    return true;
                }
            }
            else
            {
                int enoughQualitity = ClientSkillLimit.Instance.GetSkillQuality(stage, index);
                if (currentQuality <= enoughQualitity)
                {
                    return true;
                }
            }
            return false;
        }
    }

    public List<String> GetSkillList()
    {
        GameCardCtrl card = GameCards.Instance.dic[cardId];
        return ClientSkillReset.Instance.GetSkillList(card.stage,index,card.data.nature);
    }

    public object Clone()
    {
        // Shallow copy: the copy shares the effects array and keeps the cached prob and level.
        return this.MemberwiseClone();
    }

    //技能交叉系数
    public float skillModlus
    {
        get
        {
            // Maps quality to a multiplier, from 0.5 for BAI up to 1.63 for CHENG; any other
            // quality gives 0.
            switch (quality)
            {
                case QuType.BAI:
                    return 0.5f;
                case QuType.LV:
                    return 0.7f;
                case QuType.LAN:
                    return 1f;
                case QuType.ZI:
                    return 1.25f;
                case QuType.CHENG:
                    return 1.63f;
                default:
                    return 0.0f;
            }
        }
        
    }

}
