/// <summary>
/// What the player is sent to strengthen after a lost fight (LobbySceneObserver keeps it).
/// </summary>
public enum FightEnhanceType
{
    None,
}
