/*
 * Records itself as Ins on Awake and opens through the base InstanceUIObj.
 */
using UnityEngine;

public class GameUI_Con_Battle : GameUIConbase
{
	public static GameUI_Con_Battle Ins;
    void Awake()
    {
        Ins = this;
    }
}
