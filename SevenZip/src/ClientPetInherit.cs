/*
 * Loads the talent inheritance cost config as a single InheritCostItem. Init sets config_Inherit
 * and registers the singleton, so it must run before LoadConfig reads that key from InitData's
 * bundle. LoadConfig checks the asset with GameTools.MD5Right; on failure it shows a confirm
 * dialog, calls InitCallBack and leaves inheritData unset.
 */
using UnityEngine;

//天赋继承
public class ClientPetInherit : ClientDataBase
{
    private static ClientPetInherit instance;

    public InheritCostItem inheritData;
    string config_Inherit = string.Empty;

    private ClientPetInherit()
    {

    }

    public static ClientPetInherit Instance
    {
        get
        {
            if (instance == null) instance = new ClientPetInherit();
            return instance;
        }
    }

    public override void LoadConfig()
    {
        TextAsset asset = (TextAsset)InitData.Instance.bundle.Load(config_Inherit);
        if (!GameTools.MD5Right(config_Inherit, asset.text))
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            this.InitCallBack();
            return;
        }
        inheritData = JsonUtil.DeserializeObject<InheritCostItem>(asset.text);
    }

    public override void Init()
    {
        config_Inherit = "card_inheritance_md5";
        InitData.Instance.clientDataList.Add(this);
    }

}

/// <summary>
/// The deserialized cost of one inheritance: an item id with its amount.
/// </summary>
public class InheritCostItem
{
    public string itemId;
    public int amount;
    /// <summary>
    /// 天赋继承花费的金币数量
    /// </summary>
    public int cost;
}
