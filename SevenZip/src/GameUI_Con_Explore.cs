/*
 * Exposes itself as Ins once Awake runs.
 */
using UnityEngine;

public class GameUI_Con_Explore : GameUIConbase
{
    public static GameUI_Con_Explore Ins;
    void Awake()
    {
        Ins = this;
    }
}
