/*
 * Hands the static change flag and skill object to GameUI_Detail_Skill in InitObj, before the
 * detail prefab is instantiated.
 */
using UnityEngine;

public class GameUI_Con_Detail_Skill : GameUIConbase
{
    public static GameUI_Con_Detail_Skill Ins;       
    //标志位..下面参数需要传给目标UI界面
    public static bool needShowChange = false;
    //传递数据时，需要一道的类
    public static GameSkillCtrl skill;

    void Awake()
    {
        Ins = this;
    }

    public override void InitObj()
    {
        GameUI_Detail_Skill.showChange = needShowChange;
        GameUI_Detail_Skill.skill = skill;
    }
}
