/// <summary>
/// Two bar phases: client data initialisation (0) and game data initialisation (1).
/// </summary>
public enum BarType
{
    InitClientData = 0,
    InitGameData = 1
}
