/// <summary>
/// Integer battle record: coordinates x and y, then monster_id, mDropCard and mDropCoin.
/// </summary>
public struct BattleEnemyDataFeedBack {
	//当前战斗点
	public int x;
	public int y;
	public int monster_id;
	public int mDropCard;
	public int mDropCoin;
}
