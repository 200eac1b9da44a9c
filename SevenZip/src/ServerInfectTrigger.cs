/// <summary>
/// Holds a quality integer with monster and message id strings.
/// </summary>
public class ServerInfectTrigger
{
    public int quality;
    public string monsterId;
    public string messageId;
}
