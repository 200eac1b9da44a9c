/*
 * Sets the static Ins reference when Awake runs.
 */
using UnityEngine;

public class GameUI_Con_PlayerInfo : GameUIConbase
{
    public static GameUI_Con_PlayerInfo Ins;
    void Awake()
    {
        Ins = this;
    }
}
