/*
 * Publishes the last awakened instance through the static Ins field.
 */
using UnityEngine;

public class GameUI_Con_Mega : GameUIConbase
{
    public static GameUI_Con_Mega Ins;

    void Awake ()
	{
        Ins = this;
    }
}
