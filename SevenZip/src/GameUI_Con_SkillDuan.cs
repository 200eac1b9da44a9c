using UnityEngine;

/// <summary>
/// Opener whose Awake stores the latest instance in Ins.
/// </summary>
public class GameUI_Con_SkillDuan : GameUIConbase
{
    public static GameUI_Con_SkillDuan Ins;

    void Awake()
    {
        Ins = this;
    }
	// Update is called once per frame
	void Update () {}
}
