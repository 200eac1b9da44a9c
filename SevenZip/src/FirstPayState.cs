/// <summary>
/// First pay state.
/// </summary>
public enum FirstPayState{
	//未充值
	NOPAY = 0,
	
	//已充值未领取
	NOGETAWARD = 1,
	
	//已领取奖励
	HAVEGETAWARD = 2
}
