/*
 * Shared fields for the current battle, with no logic of its own.
 */
using UnityEngine;

public class StageData : HxSingleton<StageData>
{
    public Monster UsingSkill;
    public AxFrame FrameAction;
    public Monster DeadCurrent;
    public Ghost AutoSkillPet;
    public bool SkillShow = true;

    public string CatchPetName = "小志兽";
}
