/// <summary>
/// Three confirm modes in declaration order: CENTER is 0, ALL 1 and SHOW 2.
/// </summary>
public enum GameConfirmType
{
    CENTER,
    ALL,
    SHOW
}
