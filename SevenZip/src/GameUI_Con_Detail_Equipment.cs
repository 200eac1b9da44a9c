/*
 * Carries the change and upgrade flags and an equipment id to GameUI_Detail_Equipment before its
 * prefab is created.
 */
using UnityEngine;

public class GameUI_Con_Detail_Equipment : GameUIConbase
{
    public static GameUI_Con_Detail_Equipment Ins;
    //标志位..下面参数需要传给目标UI界面
    public static bool needShowChange = false;
    public static bool needShowUpgrade = false;
    public static string equipmentId;

    void Awake()
    {
        Ins = this;        
    }

    public override void InitObj()
    {
        GameUI_Detail_Equipment.showChange = needShowChange;
        // The id is resolved through GameEquipment.Instance.dic when the UI opens.
        GameUI_Detail_Equipment.equipment = GameEquipment.Instance.dic[equipmentId];
        GameUI_Detail_Equipment.showUpgrade = needShowUpgrade;
    }
}
