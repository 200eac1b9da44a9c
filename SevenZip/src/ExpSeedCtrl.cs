/// <summary>
/// Seed type and count.
/// </summary>
public class ExpSeedCtrl
{
    /// <summary>
    /// expType == 1 大经验草药 expType == 2 小经验草药
    /// </summary>
    public int expType;

    public int count;
}
