/**
 * 附近玩家
 */
public class FriendCtrl
{
    public string id;
    public string roleid;
    public string name;
    public int level;
    /// <summary>
    /// last_login is a 32-bit int, so any timestamp it holds must fit that range.
    /// </summary>
    public int last_login;
    public string avatar_id;
    public int sex;
    public double longitude;
    public double latitude;
    public int luckycat_level;
}
