/// <summary>
/// This is the type of education price which is represent coin or gems.
/// </summary>
public enum EducationPriceType{
	//Coin
	COIN = 0,
	//Gem
	GEM = 1,
}
