/// <summary>
/// Holds remaining monster hp with monster, message and player strings and a timestamp string.
/// </summary>
public class NotifyInfectNew
{
    public int leftMonsterHp;
    public string monsterId;
    public string messageId;
    public string triggerPlayerName;
    public string createTimestamp;
}
