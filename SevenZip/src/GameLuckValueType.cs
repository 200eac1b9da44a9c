/// <summary>
/// A luck value is either a PERCENT (1) or a plain VALUE (2).
/// </summary>
public enum GameLuckValueType
{
	PERCENT = 1,
	
	VALUE = 2
}
