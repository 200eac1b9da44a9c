/// <summary>
/// Pairs a name with an integer score.
/// </summary>
public class GameChargeGiftRank
{
	public string name;

	public int score;
}
