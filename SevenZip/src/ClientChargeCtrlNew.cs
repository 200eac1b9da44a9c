/// <summary>
/// Pay card entry with a description, an extra text, gemsCount, title, money and a PayCardType.
/// </summary>
public class ClientChargeCtrlNew
{
	public string desc;

	public string etc;

	public int gemsCount;

	public string title;

	public int money;

	public PayCardType type;
}
