/// <summary>
/// Holds gems, energy and energyCount integers.
/// </summary>
public class ServerInfectBuy
{
    public int gems;
    public int energy;
    public int energyCount;
}
