/*
 * Awake stores the holder in the static Ins.
 */
using UnityEngine;

public class GameUI_Con_PetTame : GameUIConbase
{

    public static GameUI_Con_PetTame Ins;
    void Awake()
    {
        Ins = this;
    }
}
