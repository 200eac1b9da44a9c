/// <summary>
/// VIP level description row. HandleDescDatas fills items by splitting des.
/// </summary>
public class ClientVipDescCtrl
{
	public string des;

	public int vipLv;

	public int vipMoney;

	public string[] items;
}
