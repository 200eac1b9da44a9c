/// <summary>
/// Two kinds with explicit codes: EXPLORE_CRITICAL is 11 and EXPLORE_STAT is 12.
/// </summary>
public enum ExploreCdType
{
    EXPLORE_CRITICAL = 11,
	EXPLORE_STAT = 12,
}
