/*
 * Awake stores this instance in the static Ins field for global lookup.
 */
using UnityEngine;

public class GameUI_Con_Activity_PreciousLvUp : GameUIConbase {
    public static GameUI_Con_Activity_PreciousLvUp Ins;
    void Awake()
    {
        Ins = this;
    }
}
