/*
 * One crystal slot of an equipment, holding a slot index and a crystal id, built by
 * ServerCrystal.InitData.
 */
using UnityEngine;

public class ServerEquipmentCrystalInfo
{
    public string id;

    public int index;
}
