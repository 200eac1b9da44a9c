/// <summary>
/// One medal attribute row: energy, level, type and value numbers.
/// </summary>
public class ClientMedalAttribute
{
    public int energy;
    public int level;
    public int value;
    public int type;
}
