/*
 * Singleton holding the current fight's combat data for the player and for PVE, PVP and tower
 * enemies. Each Init method only replaces the stored reference, and this class never sets
 * IsInFighting.
 */
using System.Collections.Generic;

public class FightData : HxSingleton<FightData>
{
	public List<FightDataCtrl> enemyPVEFightDatas;

	public FightDataCtrl playerFightDatas;

	public FightDataCtrl enemyPVPFightDatas;

	public FightDataCtrl enemyTowerFightDatas;

	public bool IsInFighting;

	public void InitPVEEnemyData(List<FightDataCtrl> datas)
	{
		enemyPVEFightDatas = datas;
	}

	public void InitPlayerData(FightDataCtrl data)
	{
		playerFightDatas = data;
	}

	public void InitPVPEnemyData(FightDataCtrl data)
	{
		enemyPVPFightDatas = data;
	}

	public void InitTowerEnemyData(FightDataCtrl data)
	{
		enemyTowerFightDatas = data;
	}
}
