/*
 * Registers this instance as the static Ins when Awake runs.
 */
using UnityEngine;

public class GameUI_Con_UnionBless : GameUIConbase
{
    public static GameUI_Con_UnionBless Ins;

    void Awake()
    {
        Ins = this;
    }
}
