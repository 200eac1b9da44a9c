/// <summary>
/// Holds four integers of prestige and gold amounts.
/// </summary>
public class ServerInfectHitReward
{
    public int normalBeatPrestige;
    public int foundMonsterGold;
    public int lastBeatPrestige;
    public int rankPrestige;
}
