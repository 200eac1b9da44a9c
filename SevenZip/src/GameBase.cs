/// <summary>
/// Base for game modules; Init registers each instance in InitData's game list.
/// </summary>
public class GameBase
{
	public virtual void Init()
	{
		InitData.Instance.gameList.Add(this);
	}

	public virtual void InitGameData()
	{
	}

	public virtual void ClearData()
	{
	}
}
