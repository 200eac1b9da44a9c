using UnityEngine;

/// <summary>
/// Counts the rounds of the current wave. IsMax is asked at each round end that both sides live
/// through: it ends that round, and says true once MaxRound rounds have been fought.
/// </summary>
public class RoundManager : HxSingleMono<RoundManager>
{
    public int MaxRound = 30;
    public int NowRound = 1;

    public void NewWave()
    {
        NowRound = 1;
    }

    public bool IsMax()
    {
        if (NowRound >= MaxRound)
        {
            return true;
        }
        NowRound++;
        return false;
    }
}
