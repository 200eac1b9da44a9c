/// <summary>
/// An elite battle entry held in ClientBattleData.elite_Datas under a string key.
/// </summary>
public class ClientEliteBattleCtrl
{
	public string eliteBattleId;

	public string[] mayDrop;

	public string name;

	public string opencon;

	public int stamina;

	public int exp;
}
