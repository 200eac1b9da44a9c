/// <summary>
/// Plain data holder for leftGold, crystal and a DropCtrl list.
/// </summary>
public class ServerEndGoldBattle
{
	public int leftGold;
	
	public int crystal;
	
	public System.Collections.Generic.List<DropCtrl> drop;
}
