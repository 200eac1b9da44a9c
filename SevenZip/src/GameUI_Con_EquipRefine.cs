/*
 * InitObj passes the static equipmentId to GameUI_GameEquipmentRefine before instantiation.
 */
using UnityEngine;

public class GameUI_Con_EquipRefine : GameUIConbase
{
    public static string equipmentId;
    public static GameUI_Con_EquipRefine Ins;
    void Awake()
    {
        Ins = this;
    }
    public override void InitObj()
    {
        GameUI_GameEquipmentRefine.equipmentId = equipmentId;
    }
}
