/*
 * Records itself as Ins and exposes a static list of BoardCtrl entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameUI_Con_Board : GameUIConbase
{
    public static GameUI_Con_Board Ins;
    public static List<BoardCtrl> boards;

    void Awake()
    {
        Ins = this;
    }

    public override void InitObj()
    {
    }
}
