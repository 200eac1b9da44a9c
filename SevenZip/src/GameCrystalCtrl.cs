/*
 * Holds one crystal's state. Count, equipment id and slot index come from the caller or the server
 * record, and level, value, type, icon and name come from ClientCrystal's static data for the same
 * id.
 */
using UnityEngine;

public class GameCrystalCtrl 
{
    /// <summary>
    /// 宝石id
    /// </summary>
    public string id;
    /// <summary>
    /// 宝石等级
    /// </summary>
    public int level;
    /// <summary>
    /// 宝石数量
    /// </summary>
    public int count;
    /// <summary>
    /// 宝石类型
    /// </summary>
    public int type;
    /// <summary>
    /// 宝石的值
    /// </summary>
    public int val;
    /// <summary>
    /// 宝石装备的ID
    /// </summary>
    public string equipmentId;
    /// <summary>
    /// 宝石装在装备上面的索引
    /// </summary>
    public int index;
    /// <summary>
    /// 宝石图标
    /// </summary>
    public string icon;
    /// <summary>
    /// 宝石名称
    /// </summary>
    public string crystalName;
	/// <summary>
	/// Builds an inventory entry from a server record: it takes the server count and marks the
	/// crystal as not mounted (empty equipment id, index 0).
	/// </summary>
	public void Init(ServerCrystalCtrl crystal)
    {
        id = crystal.jewelId;
        ClientCrystalCtrl clientCrystal = ClientCrystal.Instance.GetCrystalCtrl(id);
        level = clientCrystal.level;
        count = crystal.count;
        val = clientCrystal.value;
        type = clientCrystal.type;
        index = 0;
        equipmentId = string.Empty;
        icon = clientCrystal.icon;
        crystalName = clientCrystal.name;
    }

    /// <summary>
    /// Builds a single crystal (count 1) mounted at a 1-based slot index on equipmentId. AddCrystal
    /// calls it with an empty id and index 0 and then sets the real count.
    /// </summary>
    public void Init(string _id, string equipmentId, int index)
    {
        id = _id;
        ClientCrystalCtrl ctrl = ClientCrystal.Instance.GetCrystalCtrl(id);
        level = ctrl.level;
        count = 1;
        val = ctrl.value;
        type = ctrl.type;
        this.index = index;
        this.equipmentId = equipmentId;
        icon = ctrl.icon;
        crystalName = ctrl.name;
    }

}
