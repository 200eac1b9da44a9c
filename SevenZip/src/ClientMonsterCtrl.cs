/// <summary>
/// One monster row deserialized from config: identity and display fields, level, combat stats,
/// rarity in star, attack type and range, and an array of skill rows. The probability field is kept
/// as a string rather than a number, and skillAdvancedArr is an integer array. This type only holds
/// data and computes nothing.
/// </summary>
public class ClientMonsterCtrl
{
    public string monsterId;
    /// <summary>
    /// 候补领主距离
    /// </summary>
    public int distance;
    /// <summary>
    /// 候补领主出现概率
    /// </summary>
    public string probability;
    public string name;
    public int level;
    public int recovery;
    public int hp;
    public int nature;
    public string imageId;
    public int attack;
    public int agile;
    public int type;
    public string icon;
    public int intelligence;
    public ClientMonsterSkillCtrl[] skill;
    public int hit;
    public int artifice;
    public int pr;
    public int strength;
    public int pt;
    public int wreck;
    public int pa;
    public int critical;
    public int pd;
    public int tenacity;
    public int pi;
    public int immunity;
    public int dodge;
    /// <summary>
    /// 稀有度
    /// </summary>
    public int star;
    public int pe;
    /// <summary>
    /// 攻击类型
    /// </summary>
    public int attackType;
    /// <summary>
    /// 魔力系数
    /// </summary>
    public int me;
    public int md;
    public int ma;
    public int mi;
    public int mt;
    public int mr;
    /// <summary>
    /// 攻击范围
    /// </summary>
    public int position;
    public int block;
    public int[] skillAdvancedArr;
}
