/// <summary>
/// One display row of an infection ranking: the score and rank number passed in, plus identity,
/// role and card ids copied from the server row.
/// </summary>
public class GameInfectRankCtrl
{
    public int attributeScore;

    public int rank;

    public int playerID;

    public int roleType;

    public string name;

    public string[] cardId;

    public void Init(ServerInfectRankCtrl ctrl, int rankNumb, int score)
    {
        attributeScore = score;
        rank = rankNumb;
        playerID = ctrl.playerId;
        roleType = ctrl.roleType;
        name = ctrl.name;
        cardId = ctrl.cardIds;
    }
}
