/*
 * Keeps a static Ins reference, assigned in Awake.
 */
using UnityEngine;

public class GameUI_Con_Strategy : GameUIConbase
{
	public static GameUI_Con_Strategy Ins;
    void Awake()
    {
        Ins = this;
    }
}
