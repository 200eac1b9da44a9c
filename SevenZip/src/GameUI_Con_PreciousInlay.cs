/*
 * InitObj copies the static equipmentId into GameUI_Ctrl_PreciousStone_Inlay.mEquipmentId before
 * instantiation.
 */
using UnityEngine;

public class GameUI_Con_PreciousInlay : GameUIConbase
{
    public static string equipmentId;
    public static GameUI_Con_PreciousInlay Ins;

    void Awake()
    {
        Ins = this;
    }

    public override void InitObj()
    {
        GameUI_Ctrl_PreciousStone_Inlay.mEquipmentId = equipmentId;
    }
}
