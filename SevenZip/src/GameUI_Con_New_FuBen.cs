using UnityEngine;

/// <summary>
/// Launcher for the new dungeon menu; Awake stores the instance that GameUI_MainManager opens
/// through.
/// </summary>
public class GameUI_Con_New_FuBen : GameUIConbase
{

    public static GameUI_Con_New_FuBen Ins;
    void Awake()
    {
        Ins = this;
    }
}
