/// <summary>
/// The enemy side: one wave at a time from the fight data of the battle's type.
/// </summary>
public class EnemyArea : BattleSide
{
    public Ghost CurrentBoss;

    /// <summary>
    /// False when the fight data has no wave left.
    /// </summary>
    public bool MonsterBorn(PetMaker.TYPE type)
    {
        if (!HxSingleton<BattleMonster>.Ins.SearchEnemy(type))
        {
            return false;
        }
        Seat(HxSingleton<BattleMonster>.Ins.ENEMY, HxSingleMono<BattleArea>.Ins.PLAYER);
        MakeShell();
        return true;
    }

    /// <summary>
    /// True when the wave has a boss (a monster type above 2, the common one); it becomes CurrentBoss.
    /// </summary>
    public bool CheckBossType()
    {
        CurrentBoss = null;
        for (int i = 0; i < MEMBER.Count; i++)
        {
            if (MEMBER[i] != null && MEMBER[i].Base.monstType > 2)
            {
                CurrentBoss = MEMBER[i];
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Boss fight: the shells are drawn at their monster type's size.
    /// </summary>
    public void PVBMode()
    {
        for (int i = 0; i < MEMBER.Count; i++)
        {
            if (MEMBER[i] != null && MEMBER[i].SHELL != null)
            {
                MEMBER[i].SHELL.CheckScale(MEMBER[i].Base.monstType);
            }
        }
    }

    /// <summary>
    /// Capture fight: a beaten monster stays, weakened, to be caught.
    /// </summary>
    public void CatchMode()
    {
        for (int i = 0; i < MEMBER.Count; i++)
        {
            if (MEMBER[i] != null && MEMBER[i].SHELL != null)
            {
                MEMBER[i].SHELL.DeadShow = Monster.DEADSHOW.CATCH;
            }
        }
    }
}
