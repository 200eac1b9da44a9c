/*
 * Base party hooks for member events. Two do nothing; MemberSkillOver hides the skill arena and
 * stops its target tracking when an arena exists.
 */
using UnityEngine;

public class Party : MonoBehaviour
{

    public virtual void MemberDown(Ghost member)
    {
        return;
    }

    public virtual void MemberUseSkill(Ghost member)
    {
        return;
    }

    public virtual void MemberSkillOver(Ghost member)
    {
        if (SkillArena.Ins != null)
        {
            SkillArena.Ins.ArenaDisAppear();
            SkillArena.Ins.StopLookAtTarget();
        }

        return;
    }
}
