/// <summary>
/// Two battle styles in declaration order: Close is 0 and Range is 1.
/// </summary>
public enum BattleStyle
{
	Close,

	Range
}
