/// <summary>
/// This is challenge difficulty.
/// </summary>
public enum ChallengeDifficulty
{
	/// <summary>
	/// Starts at 1, so Middle is 2 and Difficult 3; 0 matches no member.
	/// </summary>
	Normal = 1,
	Middle,
	Difficult,
}
