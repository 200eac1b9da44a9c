/*
 * Holds a static Ins set in Awake, and all its behaviour is inherited.
 */
using UnityEngine;

public class GameUI_Con_Cultivate : GameUIConbase
{

    public static GameUI_Con_Cultivate Ins;
    void Awake()
    {
        Ins = this;
    }
}
