/// <summary>
/// Payment entry holding a drop id, an expire time and a pay amount.
/// </summary>
public class PayCtrl
{
	public string dropId;

	public int expireTime;

	public int payMoney;
}
