/*
 * Registers this instance as the static Ins when Awake runs.
 */
using UnityEngine;

public class GameUI_Con_UnionBoss : GameUIConbase
{
    public static GameUI_Con_UnionBoss Ins;

    void Awake()
    {
        Ins = this;
    }
}
