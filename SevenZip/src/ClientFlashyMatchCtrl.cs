/// <summary>
/// An entry of ClientBattleData.flashy_Datas, read from JSON under a string key.
/// </summary>
public class ClientFlashyMatchCtrl
{
	public int exp;

	public string magnificentMatchId;

	public string[] mayDrop;

	public string name;

	public int openLevel;

	public int stamina;
}
