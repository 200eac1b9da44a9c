/// <summary>
/// Chip id and count; Count zero-pads counts below ten, 7 as "07".
/// </summary>
public class GameEquipmentChipCtrl
{
	public string id;

	public int count;

	public string Count
	{
		get
		{
			if (count < 10)
			{
				return "0" + count.ToString();
			}
			return count.ToString();
		}
	}
}
