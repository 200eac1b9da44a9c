/// <summary>
/// Player counterpart of the enemy battle record, holding only integer x and y.
/// </summary>
public struct BattlePlayerDataFeedBack {
	//当前战斗点
	public int x;
	public int y;
}
