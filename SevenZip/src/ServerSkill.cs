/*
 * Attaches skills from login data to the cards in ServerCard.Instance.dic and reports whether a
 * skill is locked. Each card's skills array is indexed by idx minus one, so idx 1 fills slot 0.
 */
using System.Collections.Generic;

public class ServerSkill
{
    private static ServerSkill instance;

    public static ServerSkill Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ServerSkill();
            }
            return instance;
        }
    }

    private ServerSkill()
    {
    }

    public void InitData(List<ServerSkillCtrl> skills)
    {
        foreach (var skill in skills)
        {
            // Skills whose card id is not in the card dictionary are logged and skipped, so the
            // cards must be loaded first.
            if (ServerCard.Instance.dic.ContainsKey(skill.cardEntityId))
            {
                ServerCard.Instance.dic[skill.cardEntityId].skills[skill.idx - 1] = skill;
            }
            else
            {
                UnityEngine.Debug.Log("Have No Card:SkillId = " + skill.id);
            }
        }
    }
}

public class ServerSkillCtrl
{
    public string id;

    public string artId;

    public int idx;

    public string cardEntityId;

    public int count;

    public int level;

    // pvp 上将解锁是否
    public bool lockedPVP;

    public bool beLock
    {
        get
        {
            // 如果该技能绑定的卡牌id为空 则该技能为pvp的上将技能
            if (string.IsNullOrEmpty(cardEntityId))
            {
                return lockedPVP;
            }
            else
            {
                // The indexer throws KeyNotFoundException when a card id is set but missing from
                // the card dictionary.
                return ServerCard.Instance.dic[cardEntityId].beSkillLocked(idx);
            }
        }
    }
}
