/// <summary>
/// One monster skill entry: skill id, probability and level.
/// </summary>
public class ClientMonsterSkillCtrl
{
    public string id;
    public int probability;
    public int level;
}
