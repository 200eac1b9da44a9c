/*
 * Only assigns Ins during Awake, and the rest is inherited.
 */
using UnityEngine;

public class GameUI_Con_Medal : GameUIConbase
{

    public static GameUI_Con_Medal Ins;
    void Awake()
    {
        Ins = this;
    }
}
