/// <summary>
/// Holds eight integer fields covering infect level, energy, prestige and score counters.
/// </summary>
public class ServerInfectBean
{
    public int infectLevel;
    public int energy;
    public int energyCount;
    public int prestige;
    public int beatScore;
    public int progressRate;
    public int resetPrestigeCount;
    public int prestigeIdx;
}
