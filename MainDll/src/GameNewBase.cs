/// <summary>
/// Base game module: Init enrolls it in InitCltData.Ins.gameList; the other hooks are empty.
/// </summary>
public class GameNewBase{

    public GameNewBase()
    {
        
    }

    public virtual void Init()
    {
        InitCltData.Ins.gameList.Add(this);
    }

    public virtual void InitGameData()
    {

    }

    public virtual void ClearData()
    {

    }
}
