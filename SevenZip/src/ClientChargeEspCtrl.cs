/// <summary>
/// Pairs the week and month PayCtrl entries of a special charge config.
/// </summary>
public class ClientChargeEspCtrl
{
	public PayCtrl week;

	public PayCtrl month;
}
