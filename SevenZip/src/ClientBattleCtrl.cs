/// <summary>
/// A battle's config entry read from JSON; GetField parses the number after the first underscore,
/// e.g. "Ba10002_3" gives field[2], and returns null past the array's end.
/// </summary>
public class ClientBattleCtrl
{
	public string battleName;

	public string battleBigNameEn;

	public string imageId;

	public int rule;

	public int price;

	public string battleId;

	public string reward;

	public string rewardStage;

	public ClientFieldCtrl[] field;

	public ClientFieldCtrl GetField(string id)
	{
		string[] parts = id.Split('_');
		int fieldIndex = int.Parse(parts[1]);
		fieldIndex--;
		if (field.Length > fieldIndex)
		{
			return field[fieldIndex];
		}
		return null;
	}
}
