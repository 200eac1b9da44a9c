/// <summary>
/// One VIP table row: descriptions, a type and one vipList string per VIP level.
/// </summary>
public class ClientVipCtrl
{
	public string chineseDesc;

	public string desc;

	public int type;

	public string[] vipList;
}
