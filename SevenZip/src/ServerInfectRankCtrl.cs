/// <summary>
/// Holds two scores, player id, role type, a name and a card id array.
/// </summary>
public class ServerInfectRankCtrl
{
    public int beatScore;
    public int prestigeScore;
    public int playerId;
    public int roleType;
    public string name;
    public string[] cardIds;
}
