/// <summary>
/// Score of a guild boss fight: the hp the enemy side has lost.
/// </summary>
public class PvBossScore : HxSingleMono<PvBossScore>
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
