/*
 * Carries the current and next skill lists and the skill type map. InitObj hands them by reference
 * to static fields of the skill list panel and does not call the base.
 */
using System.Collections.Generic;

public class GameUI_Con_SkillResetList : GameUIConbase
{
    public List<string> nowSkills;

    public List<string> nextSkills;

    public Dictionary<string, string> skillTypes;

	public static GameUI_Con_SkillResetList Ins;


    void Awake()
    {
        Ins = this;
    }
    public override void InitObj()
    {
        GameUI_Skill_SkillList.nowSkills = nowSkills;
        GameUI_Skill_SkillList.nextSkills = nextSkills;
        GameUI_Skill_SkillList.skillTypes = skillTypes;
    }
}
