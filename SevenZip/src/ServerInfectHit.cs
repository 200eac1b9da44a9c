/// <summary>
/// Holds four integers: leftHp, rank and gained prestige, and rankBeat.
/// </summary>
public class ServerInfectHit
{
    public int leftHp;
    public int rankPrestige;
    public int gainPrestige;
    public int rankBeat;
}
