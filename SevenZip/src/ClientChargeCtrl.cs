/// <summary>
/// Recharge config row with a title, descriptions for before and after recharge, a type and
/// rmbPrice.
/// </summary>
public class ClientChargeCtrl
{
	public string title;

	public string afterRechargeDesc;

	public string beforeRechargeDesc;

	public int type;

	public int rmbPrice;
}
