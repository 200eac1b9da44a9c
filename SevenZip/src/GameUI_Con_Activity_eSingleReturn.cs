/*
 * Keeps the most recently awakened instance in the static Ins field.
 */
using UnityEngine;

public class GameUI_Con_Activity_eSingleReturn : GameUIConbase
{

    public static GameUI_Con_Activity_eSingleReturn Ins = null;

    void Awake()
    {
        Ins = this;
    }
}
