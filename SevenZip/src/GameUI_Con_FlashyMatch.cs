/*
 * Stores this holder in the static Ins during Awake.
 */
using UnityEngine;

public class GameUI_Con_FlashyMatch : GameUIConbase
{

    public static GameUI_Con_FlashyMatch Ins;
    void Awake()
    {
        Ins = this;
    }
}
