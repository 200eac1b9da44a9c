/*
 * Registers this instance as the static Ins when Awake runs.
 */
using UnityEngine;

public class GameUI_Con_UnionShop : GameUIConbase
{
    public static GameUI_Con_UnionShop Ins;

    void Awake()
    {
        Ins = this;
    }
}
