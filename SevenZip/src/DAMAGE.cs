/// <summary>
/// One hit from one Ghost to another, as LogicHedge rolled it.
/// </summary>
public class DAMAGE
{
    public enum TYPE
    {
        Normal,
        Criticle,
        Dodge,
        Block,
        Dot,
        FeedBack,
    }

    public TYPE type = TYPE.Normal;
    public Ghost From;
    public Ghost To;
    public float Value;
    /// <summary>
    /// Sound the shell plays when hurt; null plays none.
    /// </summary>
    public string ExplowSound;
}
