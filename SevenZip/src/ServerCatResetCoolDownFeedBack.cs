/// <summary>
/// Extends ServerFeedBackBase with gem, gold and the beckon cooldown integer.
/// </summary>
public class ServerCatResetCoolDownFeedBack:ServerFeedBackBase
{
    public int gem;
    public int gold;
    public int luckycat_beckon_cooldown;
}
