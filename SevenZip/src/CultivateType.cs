/// <summary>
/// Values are implicit, 0 to 3 in the order listed.
/// </summary>
public enum CultivateType {
	//韧性 --救援时间
	TENACITY,
	//格挡 --幸存人数
	PARRY,
	//破坏 --伤亡人数
	SABOTAGE,
	//会心 --获得点数
	CRIT
}
