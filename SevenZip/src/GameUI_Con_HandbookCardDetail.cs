/*
 * Keeps Ins pointed at this holder from Awake onward.
 */
using UnityEngine;

public class GameUI_Con_HandbookCardDetail : GameUIConbase
{

    public static GameUI_Con_HandbookCardDetail Ins;
    void Awake()
    {
        Ins = this;
    }
}
