/// <summary>
/// A tower monster entry: easy, middle and hard monster lists, monster and player counts, speeds,
/// and a drop id.
/// </summary>
public class ClientCopterCtrl
{
	public int[] hardMonsterCount;

	public int[] middleMonsterCount;

	public int[] easyMonsterCount;

	public int[] hardPlayerCount;

	public int[] middlePlayerCount;

	public int[] easyPlayerCount;

	public string[] hardMonster;

	public string[] middleMonster;

	public string[] easyMonster;

	public int easySpeed;

	public int middleSpeed;

	public int hardSpeed;

	public string dropId;
}
