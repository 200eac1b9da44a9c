/// <summary>
/// Entry of the platform pay table. ClientVipData uses its type and platform to choose the store
/// dictionaries it goes into.
/// </summary>
public class ClientChargeCtrlEN
{
	public string desc;

	public string firstDesc;

	public int firstGems;

	public int gems;

	public string icon;

	public float money;

	public int platform;

	public string productId;

	public string title;

	public int type;
}
