using System.Collections.Generic;

/// <summary>
/// The ghosts of one side as BattleMonster builds them (a null keeps an empty fighter slot), and how
/// their skills are used: Formation sorts each ghost's skills by the table's isActive (1 auto, 3 and
/// 4 the two passive slots).
/// </summary>
public class BattleParty
{
    public List<Ghost> MEMBER = new List<Ghost>();

    /// <summary>
    /// Starts a new build of the side.
    /// </summary>
    public void Online()
    {
        MEMBER.Clear();
    }

    /// <summary>
    /// Player side against the story: active skills are played from cards, so only passives are set.
    /// </summary>
    public void PVEFormation()
    {
        Formation(false);
    }

    /// <summary>
    /// Both sides fight alone: active skills go to the auto list.
    /// </summary>
    public void PVPFormation()
    {
        Formation(true);
    }

    public void PVBFormation()
    {
        Formation(true);
    }

    /// <summary>
    /// Multiplies attack and hp (the most hp too) of every ghost, as the first tutorial fight does.
    /// </summary>
    public void PowerUp(float rate)
    {
        for (int i = 0; i < MEMBER.Count; i++)
        {
            Ghost ghost = MEMBER[i];
            if (ghost != null)
            {
                ghost.Copy.attack = (int)(ghost.Copy.attack * rate);
                ghost.Base.hp = (int)(ghost.Base.hp * rate);
                ghost.Copy.hp = (int)(ghost.Copy.hp * rate);
            }
        }
    }

    void Formation(bool auto)
    {
        for (int i = 0; i < MEMBER.Count; i++)
        {
            Ghost ghost = MEMBER[i];
            if (ghost == null)
            {
                continue;
            }
            ghost.ABILITY.AutoAbility.Clear();
            for (int k = 0; k < ghost.ABILITY.TotalAbility.Count; k++)
            {
                skDt dt = ghost.ABILITY.TotalAbility[k];
                if (dt == null)
                {
                    continue;
                }
                int active = dt.SC.isActive;
                if (active == 1 && auto)
                {
                    ghost.ABILITY.AutoAbility.Add(dt);
                }
                else if (active == 3)
                {
                    ghost.ABILITY.PrimaryPassiveAbility = dt;
                }
                else if (active == 4)
                {
                    ghost.ABILITY.SecondaryPassiveAbility = dt;
                }
            }
        }
    }
}
