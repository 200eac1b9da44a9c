/*
 * On InitObj, passes the static petId to GameUI_GameCardUpdrate as its main card id; Awake records
 * Ins.
 */
using UnityEngine;

public class GameUI_Con_Upgrade_Pet : GameUIConbase
{
    public static string petId;

	public static GameUI_Con_Upgrade_Pet Ins;

    void Awake()
    {
        Ins = this;
    }

    public override void InitObj()
    {
        GameUI_GameCardUpdrate.mainCardId = petId;
    }
}
