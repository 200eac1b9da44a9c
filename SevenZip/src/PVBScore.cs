/// <summary>
/// Score of a fight against an infected monster: the hp the enemy side has lost.
/// </summary>
public class PVBScore : PVBScore<PVBScore>
{
}

/// <summary>
/// The hp the enemy side has lost since the wave was born; PvBossScore counts the same way.
/// </summary>
public class PVBScore<T> : HxSingleMono<T>
{
    private int MaxHp;

    /// <summary>
    /// Called when the wave is born: the enemies' hp as they start.
    /// </summary>
    public void EnemyMaxHp()
    {
        MaxHp = EnemyHp();
    }

    public int EnemyLostHp()
    {
        return MaxHp - EnemyHp();
    }

    int EnemyHp()
    {
        int hp = 0;
        foreach (Ghost ghost in HxSingleMono<BattleArea>.Ins.ENEMY.MEMBER)
        {
            if (ghost != null)
            {
                hp += ghost.Copy.hp;
            }
        }
        return hp;
    }
}
