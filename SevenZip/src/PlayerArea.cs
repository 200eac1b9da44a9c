using System.Collections.Generic;

/// <summary>
/// The player's side: its ghosts come from the player's fight data, and its skills go to the cards.
/// </summary>
public class PlayerArea : BattleSide
{
    public void MonsterBorn()
    {
        HxSingleton<BattleMonster>.Ins.CreatePlayerMonster(BattleMonster.PlayerType.PVE);
        Seat(HxSingleton<BattleMonster>.Ins.PLAYER, HxSingleMono<BattleArea>.Ins.ENEMY);
        MakeShell();
    }

    /// <summary>
    /// Same round start as PVP; in PVE the skills come from the cards instead of the auto list.
    /// </summary>
    public List<Ghost> PVEAction(Evn.Call call)
    {
        return PVPAction(call);
    }

    /// <summary>
    /// The living shells walk to their boards, which BattleArea.SetTo has moved on to the next land.
    /// </summary>
    public void PushLine()
    {
        for (int i = 0; i < MEMBER.Count; i++)
        {
            if (MEMBER[i] != null && MEMBER[i].Alive && MEMBER[i].SHELL != null)
            {
                MEMBER[i].SHELL.MoveToBoard(null);
            }
        }
    }

    /// <summary>
    /// Puts one energy (a skill card) in the card pool for every active skill of every ghost.
    /// </summary>
    public void RegisterSkill()
    {
        ENCardManager cards = HxSingleton<ENCardManager>.Ins;
        cards.SkillEN.Clear();
        for (int i = 0; i < MEMBER.Count; i++)
        {
            Ghost ghost = MEMBER[i];
            if (ghost == null)
            {
                continue;
            }
            for (int k = 0; k < ghost.ABILITY.TotalAbility.Count; k++)
            {
                skDt dt = ghost.ABILITY.TotalAbility[k];
                if (dt != null && dt.SC.isActive == 1)
                {
                    Energy en = new Energy();
                    en.GHOST = ghost;
                    en.CurrentSkDt = dt;
                    en.Name = dt.SC.name;
                    en.SkillIconStr = dt.SC.icon;
                    en.PetIconStr = ghost.Base.icon;
                    en.Quality = (int)dt.Quality;
                    cards.SkillEN.Add(en);
                }
            }
        }
    }

    /// <summary>
    /// Between waves: every lasting effect, stun and banish ends.
    /// </summary>
    public void Recovery()
    {
        for (int i = 0; i < MEMBER.Count; i++)
        {
            Ghost ghost = MEMBER[i];
            if (ghost != null && ghost.Alive)
            {
                while (ghost.EFF.Count > 0)
                {
                    ghost.RemoveEff(ghost.EFF[0]);
                }
                ghost.Stun = false;
                ghost.Banish = false;
                if (ghost.SHELL != null)
                {
                    ghost.SHELL.RefrashAllValue();
                }
            }
        }
    }
}
