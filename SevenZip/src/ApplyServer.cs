/// <summary>
/// Each battle scene tells it, when it starts, that the player has entered the fight whose data the
/// server gave (FightData).
/// </summary>
public class ApplyServer : HxSingleton<ApplyServer>
{
    public void SendApply(PetMaker.TYPE type)
    {
        HxSingleton<FightData>.Ins.IsInFighting = true;
    }
}
