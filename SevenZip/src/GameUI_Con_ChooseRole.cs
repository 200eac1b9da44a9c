/*
 * Keeps a static Ins reference to itself, set in Awake.
 */
using UnityEngine;

public class GameUI_Con_ChooseRole : GameUIConbase
{
    public static GameUI_Con_ChooseRole Ins;
    void Awake()
    {
        Ins = this;
    }
}
