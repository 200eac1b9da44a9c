/// <summary>
/// Score of a guild boss fight: the hp the enemy side has lost.
/// </summary>
public class PvBossScore : PVBScore<PvBossScore>
{
}
