/*
 * Copies the static equipmentId onto GameUI_GameEquipmentIdentify before its prefab opens.
 */
using UnityEngine;

public class GameUI_Con_EquipIdentify : GameUIConbase
{
    public static string equipmentId;
    public static GameUI_Con_EquipIdentify Ins;
    void Awake()
    {
        Ins = this;
    }
    public override void InitObj()
    {
        GameUI_GameEquipmentIdentify.equipmentId = equipmentId;
    }
}
