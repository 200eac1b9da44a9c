/// <summary>
/// Holds two integers, idx and count.
/// </summary>
public class ServerMeritAward
{
    public int idx;
    public int count;
}
