/*
 * Keeps the most recently awakened instance in the static Ins field.
 */
using UnityEngine;

public class GameUI_Con_Activity_eFirstSelection : GameUIConbase
{

    public static GameUI_Con_Activity_eFirstSelection Ins = null;

    void Awake()
    {
        Ins = this;
    }
}
