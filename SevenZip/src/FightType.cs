/// <summary>
/// This is the type of game fight.
/// </summary>
public enum FightType{
	/// <summary>
	/// None is 0; WuShenTa through GrabMedal follow as 1 to 4.
	/// </summary>
	None,
	
	//Wu shen ta.
	WuShenTa,
	
	//Rank fight.
	Rank,
	
	//Pang zi fight.
	PangZi,
	
	//Grad medal fight.
	GrabMedal,
}
