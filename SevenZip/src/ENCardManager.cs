using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The pool of skill card energies (PlayerArea.RegisterSkill fills it). An energy is presented while
/// its card is in the hand; the hand draws only energies not presented whose ghost lives and whose
/// skill is off cooldown.
/// </summary>
public class ENCardManager : HxSingleton<ENCardManager>
{
    public List<Energy> SkillEN = new List<Energy>();

    /// <summary>
    /// A new battle scene: the pool starts empty.
    /// </summary>
    public void Online()
    {
        SkillEN.Clear();
    }

    /// <summary>
    /// Every energy can be drawn again; the ones of fallen ghosts leave the pool.
    /// </summary>
    public void ENCardReady()
    {
        for (int i = SkillEN.Count - 1; i >= 0; i--)
        {
            if (SkillEN[i].GHOST == null || !SkillEN[i].GHOST.Alive)
            {
                SkillEN.RemoveAt(i);
            }
            else
            {
                SkillEN[i].isPresent = false;
            }
        }
    }

    /// <summary>
    /// Empties the cards in the hand.
    /// </summary>
    public void ClearPresent()
    {
        for (int i = 0; i < SkillEN.Count; i++)
        {
            Energy en = SkillEN[i];
            if (en.isPresent && en.SHELL != null)
            {
                en.SHELL.Clear();
            }
            en.SHELL = null;
            en.isPresent = false;
        }
    }

    public void EnergyUnPresent(Energy en)
    {
        if (en != null)
        {
            en.isPresent = false;
        }
    }

    /// <summary>
    /// Draws one energy at random among those that can be drawn, or null.
    /// </summary>
    public Energy SearchEN()
    {
        List<Energy> ready = new List<Energy>();
        for (int i = 0; i < SkillEN.Count; i++)
        {
            Energy en = SkillEN[i];
            if (!en.isPresent && en.GHOST != null && en.GHOST.Alive && en.CurrentSkDt.CD <= 0)
            {
                ready.Add(en);
            }
        }
        if (ready.Count == 0)
        {
            return null;
        }
        Energy pick = ready[Random.Range(0, ready.Count)];
        pick.isPresent = true;
        return pick;
    }
}
