/// <summary>
/// Stars of a story fight, made at each round end from the player's ghosts still standing: all of
/// them 3, at least half 2, else 1.
/// </summary>
public class PVEScore : HxSingleMono<PVEScore>
{
    private int Score = 3;

    public void StartScore()
    {
        Score = 3;
    }

    public void MakeScore()
    {
        int total = 0;
        int alive = 0;
        foreach (Ghost ghost in HxSingleMono<BattleArea>.Ins.PLAYER.MEMBER)
        {
            if (ghost != null)
            {
                total++;
                if (ghost.Alive)
                {
                    alive++;
                }
            }
        }
        Score = alive == total ? 3 : alive * 2 >= total ? 2 : 1;
    }

    public int FinalScore()
    {
        return Score;
    }
}
