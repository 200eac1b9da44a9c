/// <summary>
/// Extends ServerFeedBackBase with a spread flag and a bless string.
/// </summary>
public class ServerCatBlessFeedBack:ServerFeedBackBase
{
    public bool luckycat_roll_bless_spread;
    public string luckycat_roll_bless;
}
