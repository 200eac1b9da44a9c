/*
 * Registers itself as Ins in Awake; the guild lookup opens it when the player has no guild.
 */
using UnityEngine;

public class GameUI_Con_Union : GameUIConbase
{
    public static GameUI_Con_Union Ins;

    void Awake()
    {
        Ins = this;
    }
}
