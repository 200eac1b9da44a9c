/*
 * Loads the skill table and a skill level-up exp table from the asset bundle and answers level and
 * exp questions for a given quality. LoadConfig checks each text with GameTools.MD5Right and,
 * after calling InitCallBack, stops at the first rejection. GetAllExp is the single read of the
 * exp table, and GetNeedExp and GetLevel build on it. The number of keys in skillLevelDatas serves
 * as the maximum level for every quality.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClientSkillData : ClientDataBase
{
    private string configKey;
    private string configKey2;

    private ClientSkillData() { }
    private static ClientSkillData instance;
    public static ClientSkillData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ClientSkillData();
            }
            return instance;
        }
    }

    public Dictionary<string, ClientSkillCtrl> dic;
    /// <summary>
    /// Level-up totals. GetAllExp reads them keyed by level string and indexed by quality-1, while
    /// GetLevel and GetMaxLevel take the key count as the maximum level.
    /// </summary>
    public Dictionary<string, int[]> skillLevelDatas;
    public override void LoadConfig()
    {
        TextAsset textAsset = (TextAsset)InitData.Instance.bundle.Load(configKey);
        if (!GameTools.MD5Right(configKey, textAsset.text))
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            InitCallBack();
            return;
        }
        dic = JsonUtil.DeserializeObject<Dictionary<string, ClientSkillCtrl>>(textAsset.text);

        textAsset = (TextAsset)InitData.Instance.bundle.Load(configKey2);
        if (!GameTools.MD5Right(configKey2, textAsset.text))
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            InitCallBack();
            return;
        }
        skillLevelDatas = JsonUtil.DeserializeObject<Dictionary<string, int[]>>(textAsset.text);
    }

    public override void Init()
    {
        configKey = "skill_md5";
        configKey2 = "skill_levelup_exp_md5";
        InitData.Instance.clientDataList.Add(this);
    }

    /// <summary>
    /// Returns null for an unknown id rather than throwing.
    /// </summary>
    public ClientSkillCtrl GetClientSkillCtrl(string id)
    {
        if (dic.ContainsKey(id))
        {
            return dic[id];
        }
        return null;
    }

    /// <summary>
    /// Exp needed to go from level to level+1, as the difference of two totals. With keys "1"
    /// {0,0}, "2" {50,80} and "3" {120,200} at quality 2, level 1 needs 80-0 = 80. Level 3 equals
    /// the key count and returns int.MaxValue.
    /// </summary>
    public int GetNeedExp(QuType quality, int level)
    {
        if (level >= skillLevelDatas.Keys.Count)
        {
            //达到最大等级，不用升级了
            return int.MaxValue;
        }
        return GetAllExp(quality, level + 1) - GetAllExp(quality, level);
    }

    /// <summary>
    /// Advances only while the next level's total is strictly below exp, so an exp exactly equal to
    /// it stays at the current level. If the loop finishes without returning, the result is the last level reached.
    /// </summary>
    public int GetLevel(QuType quality, int level, int exp)
    {
        int result = level;
        string key = ((int)quality).ToString();
        int maxLevel = skillLevelDatas.Keys.Count;
        // With the table above at quality 2, level 1 and exp 100: the total for 2 is 80 < 100, so
        // result becomes 2. The total for 3 is 200, not below 100, so 2 is returned.
        for (int i = level; i < maxLevel; i++)
        {
            if (GetAllExp(quality, result + 1) < exp)
            {
                result++;
            }
            else
            {
                return result;
            }
        }
        return result;
    }

    /// <summary>
    /// level becomes the string key and quality picks the column; a level with no key throws
    /// KeyNotFoundException.
    /// </summary>
    public int GetAllExp(QuType quality, int level)
    {
        // INstance中的配置表index从0开始，
        return skillLevelDatas[level.ToString()][((int)quality) - 1];
    }

    /// <summary>
    /// Ignores quality, since every quality shares the same key count.
    /// </summary>
    public int GetMaxLevel(QuType quality)
    {
        string key = ((int)quality).ToString();
        return skillLevelDatas.Keys.Count;
    }
}

public class ClientSkillCtrl
{
    public string name;
    public int nature;
    public string type;
    public string startEffect;
    public string finishEffect;
    public int triggerType;
    public string inprocessEffect;
    public string icon;
    public int maxLevel;
    public int probability;
    public string desc;
    public int quality;
    public string initExp;//WTF,原表名exp 会和下面的exp冲突
    public int cooldown;
    public string[] result;
    public int isActive;
    public int chip;
    public int mp;
    public int exp;
    public int position;
    public string almanacId;
    public string EF_01;
    public int crystal;
    public Dictionary<string, ClientSkillFunctionCtrl> function;

    /// <summary>
    /// Two-digit form of chip: 7 gives "07" and 12 gives "12".
    /// </summary>
    public string Chip
    {
        get
        {
            if (chip < 10)
            {
                return "0" + chip.ToString();
            }
            return chip.ToString();
        }
    }
}

public class ClientSkillFunctionCtrl
{
    public string name;
    public int target;
    public int[] nature;
    public int valueType;
    public int valueAmount;
    public string buffid;
    public int levelup;
    public int duration;
}
