/*
 * Records Ins on Awake and holds a natureType that starts at None.
 */
using UnityEngine;

public class GameUI_Con_HandBook : GameUIConbase
{
    public static GameUI_Con_HandBook Ins;

    public eCardNature natureType = eCardNature.None;
    void Awake()
    {
        Ins = this;
    }

}
