/// <summary>
/// Cooldown record matched by its type field; the cooldown property reads and writes cd directly.
/// </summary>
public class ServerCDCtrl
{
    public int cooldown
    {
        get { return cd; }
        set { cd = value; }
    }

    public int count;

    public int cd;

    public int type;

    public ServerCDCtrl()
    {
    }
}
