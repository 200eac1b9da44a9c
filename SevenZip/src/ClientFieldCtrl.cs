/// <summary>
/// One field of a battle; GetMaxCount returns its dayCount through ClientBattleData.
/// </summary>
public class ClientFieldCtrl
{
	public int stamina;

	public string fieldName;

	public int exp;

	public string fieldId;

	public string[] mayDrop;

	public int waveCount;

	public int dayCount;

	public string dropid;

	public int price;

	public int type;
}
