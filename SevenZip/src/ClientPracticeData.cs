/*
 * Serves practice-stat tables for four practice types (Block, Critical, Tenacity, Wreck) and the
 * point values of skills and cards. Init registers the singleton in InitData's client data list
 * and stores the two bundle keys. LoadConfig then reads both text assets from the bundle and
 * deserializes them into practiceLevel and practiceProperty. The exp and level helpers pick a
 * column by GameCultivate.Instance.practiceType. They combine that table with the server's exp and
 * level from ServerPractice and the pending GameCultivate.Instance.tempAddExp. From these they
 * give a projected level and the exp shown within it.
 */
using UnityEngine;

public class ClientPracticeData : ClientDataBase
{
    private string configKey1;
    private string configKey2;

    private ClientPracticeData() { }

    private static ClientPracticeData instance;
    /// <summary>
    /// Lazily creates the single instance on first access; the constructor is private, so this
    /// getter is the only way to obtain one.
    /// </summary>
    public static ClientPracticeData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ClientPracticeData();
            }
            return instance;
        }
    }

    /// <summary>
    /// Null until LoadConfig runs, and every lookup below indexes into its arrays.
    /// </summary>
    public ClientPracticeLevelCtrl practiceLevel;
    public ClientPracticePropertyCtrl practiceProperty;

    /// <summary>
    /// The keys are set in Init, so Init must run first or the lookups use null keys.
    /// </summary>
    public override void LoadConfig()
    {
        string content = ((TextAsset)InitData.Instance.bundle.Load(configKey1)).text;
        practiceLevel = JsonUtil.DeserializeObject<ClientPracticeLevelCtrl>(content);

        content = ((TextAsset)InitData.Instance.bundle.Load(configKey2)).text;
        practiceProperty = JsonUtil.DeserializeObject<ClientPracticePropertyCtrl>(content);
    }

    public override void Init()
    {
        InitData.Instance.clientDataList.Add(this);
        configKey1 = "practice_level_md5";
        configKey2 = "practice_property_md5";
    }

    /// <summary>
    /// Returns the entry at index level of the chosen type's level table. Any other type gives 0,
    /// and an index outside the array throws.
    /// </summary>
    public int GetPracticeLevelInfo(int level, PracticeType type)
    {
        switch (type)
        {
            case PracticeType.Block:
                return practiceLevel.block_level[level];
            case PracticeType.Critical:
                return practiceLevel.critical_level[level];
            case PracticeType.Tenacity:
                return practiceLevel.tenacity_level[level];
            case PracticeType.Wreck:
                return practiceLevel.wreck_level[level];
        }
        return 0;
    }

    /// <summary>
    /// Same lookup against the property table, with 0 for an unmatched type.
    /// </summary>
    public int GetPracticePropertyInfo(int level, PracticeType type)
    {
        switch (type)
        {
            case PracticeType.Block:
                return practiceProperty.block_property[level];
            case PracticeType.Critical:
                return practiceProperty.critical_property[level];
            case PracticeType.Tenacity:
                return practiceProperty.tenacity_property[level];
            case PracticeType.Wreck:
                return practiceProperty.wreck_property[level];
        }
        return 0;
    }


    /// <summary>
    /// Exp shown for the projected level tempLevel. Example with block_level {0,100,250,450}, level
    /// 1, server exp 120 and tempAddExp 100: GetTempExp gives 100+120+100 = 320 and GetTempLevel
    /// gives 3. Since 1+1 &lt; 3, the result is 320 - block_level[2] = 70. If tempLevel were 2, the
    /// else branch would return 120+100 = 220.
    /// </summary>
    public int GetShowExp(int level, int tempLevel)
    {
        int value = GetTempExp(level);
        if ((level + 1) < tempLevel)
        {
            switch (GameCultivate.Instance.practiceType)
            {
                case PracticeType.Block:
                    return value - practiceLevel.block_level[tempLevel - 1];
                case PracticeType.Critical:
                    return value - practiceLevel.critical_level[tempLevel - 1];
                case PracticeType.Tenacity:
                    return value - practiceLevel.tenacity_level[tempLevel - 1];
                case PracticeType.Wreck:
                    return value - practiceLevel.wreck_level[tempLevel - 1];
            }
        }
        else
        {
            return GetExp() + GameCultivate.Instance.tempAddExp;
        }
        // Reached only when tempLevel is beyond level+1 and practiceType matches none of the four
        // cases.
        return 0;
    }

    /// <summary>
    /// Raw exp held on the server for the current practice type; 0 if the type matches no case.
    /// </summary>
    public int GetExp()
    {
        int exp = 0;
        switch (GameCultivate.Instance.practiceType)
        {
            case PracticeType.Block:
                exp = ServerPractice.Instance.data.block_exp;
                break;
            case PracticeType.Critical:
                exp = ServerPractice.Instance.data.critical_exp;
                break;
            case PracticeType.Tenacity:
                exp = ServerPractice.Instance.data.tenacity_exp;
                break;
            case PracticeType.Wreck:
                exp = ServerPractice.Instance.data.wreck_exp;
                break;
        }
        return exp;
    }

    /// <summary>
    /// Span between two neighbouring table entries, e.g. {0,100,250} at level 2 gives 250-100 =
    /// 150. level must be at least 1, since level-1 is read.
    /// </summary>
    public int GetPracticeMaxValue(int level)
    {
        switch (GameCultivate.Instance.practiceType)
        {
            case PracticeType.Block:
                return practiceLevel.block_level[level] - practiceLevel.block_level[level - 1];
            case PracticeType.Critical:
                return practiceLevel.critical_level[level] - practiceLevel.critical_level[level - 1];
            case PracticeType.Tenacity:
                return practiceLevel.tenacity_level[level] - practiceLevel.tenacity_level[level - 1];
            case PracticeType.Wreck:
                return practiceLevel.wreck_level[level] - practiceLevel.wreck_level[level - 1];
        }
        return 0;
    }

    public int GetTempLevel()
    {
        int[] tableLevelDatas = null;
        switch (GameCultivate.Instance.practiceType)
        {
            case PracticeType.Block:
                tableLevelDatas = practiceLevel.block_level;
                break;
            case PracticeType.Critical:
                tableLevelDatas = practiceLevel.critical_level;
                break;
            case PracticeType.Tenacity:
                tableLevelDatas = practiceLevel.tenacity_level;
                break;
            case PracticeType.Wreck:
                tableLevelDatas = practiceLevel.wreck_level;
                break;
        }

        // The do-while below always advances at least one level, then stops at the first entry not
        // below currExp. With {0,100,250,450}, level 1 and currExp 320, it tries 2 (250 < 320) and
        // stops at 3. If every later entry is below currExp, the index runs past the array and
        // throws. An unmatched type leaves tableLevelDatas null.
        int level = GetLevel();
        int currExp = GetTempExp(level);
        do
        {
            level++;
        }
        while (tableLevelDatas[level] < currExp);
        return level;
    }

    /// <summary>
    /// Adds the table entry at level to the server exp and the pending tempAddExp, giving the
    /// running total that GetTempLevel and GetShowExp compare with the table; 0 when the type
    /// matches no case.
    /// </summary>
    public int GetTempExp(int level)
    {
        int exp = 0;
        switch (GameCultivate.Instance.practiceType)
        {
            case PracticeType.Block:
                exp = instance.practiceLevel.block_level[level] + ServerPractice.Instance.data.block_exp + GameCultivate.Instance.tempAddExp;
                break;
            case PracticeType.Critical:
                exp = instance.practiceLevel.critical_level[level] + ServerPractice.Instance.data.critical_exp + GameCultivate.Instance.tempAddExp;
                break;
            case PracticeType.Tenacity:
                exp = instance.practiceLevel.tenacity_level[level] + ServerPractice.Instance.data.tenacity_exp + GameCultivate.Instance.tempAddExp;
                break;
            case PracticeType.Wreck:
                exp = instance.practiceLevel.wreck_level[level] + ServerPractice.Instance.data.wreck_exp + GameCultivate.Instance.tempAddExp;
                break;
        }
        return exp;
    }

    /// <summary>
    /// Current level reported by the server for the selected type, or 0 if none matches.
    /// </summary>
    public int GetLevel()
    {
        switch (GameCultivate.Instance.practiceType)
        {
            case PracticeType.Block:
                return ServerPractice.Instance.data.block_level;
            case PracticeType.Critical:
                return ServerPractice.Instance.data.critical_level;
            case PracticeType.Tenacity:
                return ServerPractice.Instance.data.tenacity_level;
            case PracticeType.Wreck:
                return ServerPractice.Instance.data.wreck_level;
        }
        return 0;
    }

    /// <summary>
    /// quality is 1-based, so quality 1 reads skill_point[0]. The id must be in ClientSkillData's
    /// dic or the lookup throws.
    /// </summary>
    public int GetPracticeSkillPoint(string skillId)
    {
        return practiceLevel.skill_point[ClientSkillData.Instance.dic[skillId].quality - 1];
    }

    /// <summary>
    /// Splits the skill's point value across its chips with integer division, e.g. 30 points over 4
    /// chips gives 7. A chip count of 0 throws DivideByZeroException.
    /// </summary>
    public int GetPracticeSkillChipPoint(string skillChipId)
    {
        int chipNumber = ClientSkillData.Instance.dic[skillChipId].chip;
        return practiceLevel.skill_point[ClientSkillData.Instance.dic[skillChipId].quality - 1] / chipNumber;
    }

    /// <summary>
    /// Same 1-based quality lookup, this time into card_point through ClientCardData's dic.
    /// </summary>
    public int GetPracticeCardPoint(string cardId)
    {
        return practiceLevel.card_point[ClientCardData.Instance.dic[cardId].quality - 1];
    }

    /// <summary>
    /// Integer division as for skill chips, so the remainder is dropped and a chip count of 0
    /// throws.
    /// </summary>
    public int GetPracticeCardChipPoint(string cardChipId)
    {
        int chipNumber = ClientCardData.Instance.dic[cardChipId].chip;
        return practiceLevel.card_point[ClientCardData.Instance.dic[cardChipId].quality - 1] / chipNumber;
    }
}

/// <summary>
/// GetPracticeMaxValue takes differences of neighbouring entries, and GetTempLevel scans for the
/// first entry not below a running total, so each level array is read as ascending totals.
/// </summary>
public class ClientPracticeLevelCtrl
{
    public int[] wreck_level;
    public int[] tenacity_level;
    public int[] block_level;
    public int[] critical_level;

    public int[] card_point;
    public int[] skill_point;
}

public class ClientPracticePropertyCtrl
{

    public int[] tenacity_property;
    public int[] wreck_property;
    public int[] block_property;
    public int[] critical_property;

    public int[] tenacity_need_property;
    public int[] wreck_need_property;
    public int[] block_need_property;
    public int[] critical_need_property;

    /// <summary>
    /// Allocates only tenacity_need_property, as ten zeros; the other arrays keep whatever
    /// deserialization set.
    /// </summary>
    public void Init()
    {
        tenacity_need_property = new int[10];
    }
}
