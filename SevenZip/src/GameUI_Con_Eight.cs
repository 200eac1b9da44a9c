/*
 * Only records the instance as Ins in Awake.
 */
using UnityEngine;

public class GameUI_Con_Eight : GameUIConbase //八卦
{
    public static GameUI_Con_Eight Ins;
    void Awake()
    {
        Ins = this;
    }
}
