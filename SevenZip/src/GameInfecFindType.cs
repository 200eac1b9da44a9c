/// <summary>
/// Chooses a find by MonsterID (value 0) or by MessageID (value 1).
/// </summary>
public enum GameInfecFindType
{
    MonsterID,
    MessageID,
}
