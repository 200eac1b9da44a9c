/*
 * Awake sets the static Ins to this holder.
 */
using UnityEngine;

public class GameUI_Con_MainUIFriend : GameUIConbase
{
	public static GameUI_Con_MainUIFriend Ins;
    void Awake()
    {
        Ins = this;
    }
}
