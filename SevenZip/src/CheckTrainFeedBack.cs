/// <summary>
/// Extends ServerFeedBackBase with fostCount, gem, gold, trp and three attribute integers.
/// </summary>
public class CheckTrainFeedBack:ServerFeedBackBase
{
    public int fostCount;

    public int gem;
    public int gold;
    public int trp;

    public int strength;
    public int intelligence;
    public int artifice;
}
