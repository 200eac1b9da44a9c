/// <summary>
/// An entry of ClientBattleData.gold_Datas, read from JSON under a string key.
/// </summary>
public class ClientGoldBattleCtrl
{
	public string eliteBattleId;

	public string name;

	public string opencon;

	public int stamina;
}
