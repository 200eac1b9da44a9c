/*
 * Data shape for one almanac combination entry deserialized from JSON config.
 */
using UnityEngine;

public class ClientAlmanacCtrl {
    public int val;
    public string[] combin_skillid;
    public string dropId;
    public string[] combin_equipmentid;
    public string[] combin_cardid;
    public string typestr;
    public int type;
}
