/// <summary>
/// Extends ServerFeedBackBase with beckon count, critical flag, gold, gem, cooldown and a bless
/// string array.
/// </summary>
public class LuckyCatBeckonFeedBack : ServerFeedBackBase
{
    public int luckycat_beckon_count;

    public bool beckon_critical;

    public int gold;

    public int luckycat_beckon_cooldown;

    public string[] bless;

    public int gem;
}
