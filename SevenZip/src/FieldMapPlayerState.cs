/// <summary>
/// Field map player state is either Run (0) or Idle (1).
/// </summary>
public enum FieldMapPlayerState
{
    Run,
    Idle
}
