/*
 * Holds a card id and an index, and InitObj copies them into static fields of the skill reset
 * panel without calling the base InitObj.
 */
using UnityEngine;

public class GameUI_Con_SKillResetMain : GameUIConbase
{
	public static GameUI_Con_SKillResetMain Ins;

    public string cardId;

    public int index;

    void Awake()
    {
        Ins = this;
    }

    public override void InitObj()
    {
        GameUI_Skill_ResetMain.cardId = cardId;
        GameUI_Skill_ResetMain.index = index;
    }
}
