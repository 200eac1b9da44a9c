/*
 * Loads the MD5-checked guild shop table and gives each entry a display icon and name. Init sets
 * the key and registers the singleton before LoadConfig parses the asset. For each shop entry,
 * Icon and Name read dropType as a DropType. They then take the card, equipment, item or stone
 * record for dropId from the matching data singleton, so those tables must already be loaded.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClientUnionShopData : ClientDataBase
{
    private string configKey;
    private static ClientUnionShopData instance;
    public Dictionary<string, ClientUnionShopCtrl> dic;

    private ClientUnionShopData()
    {
    }

    public static ClientUnionShopData Instance
    {
        get 
        {
            if (instance == null)
            {
                instance = new ClientUnionShopData();
            }
            return instance;
        }
    }

    public override void LoadConfig()
    {
        UnityEngine.TextAsset configAsset = (UnityEngine.TextAsset)InitData.Instance.bundle.Load(configKey);
        if (!GameTools.MD5Right(configKey, configAsset.text))
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            InitCallBack();
            return;
        }
        Debug.Log("unionshop" + configAsset.text);
        dic = JsonUtil.DeserializeObject<Dictionary<string, ClientUnionShopCtrl>>(configAsset.text);
    }

    public override void Init()
    {
        configKey = "guild_shop_md5";
        InitData.Instance.clientDataList.Add(this);
    }
}

public class ClientUnionShopCtrl
{
    public string dropId;
    public int dropType;
    public int number;
    public int price;
    public int payType;

    /// <summary>
    /// Card and card-chip entries share the pet icon, and equipment and equipment-chip entries
    /// share the equipment icon. Any other drop type gives null.
    /// </summary>
    public Texture Icon
    {
        get 
        {
            switch ((DropType)dropType)
            {
                case DropType.CARD:
                    return HxSingleton<HxIO>.Ins.LoadPetIcon(ClientCardData.Instance.GetClientCardCtrl(dropId).icon);
                case DropType.CardChip:
                    return HxSingleton<HxIO>.Ins.LoadPetIcon(ClientCardData.Instance.GetClientCardCtrl(dropId).icon);
                case DropType.EquipmentChip:
                    return HxSingleton<HxIO>.Ins.LoadEquip(ClientEquipment.Instance.GetEquipCtrl(dropId).icon);
                case DropType.EQUIP:
                    return HxSingleton<HxIO>.Ins.LoadEquip(ClientEquipment.Instance.GetEquipCtrl(dropId).icon);
                case DropType.ITEM:
                    return HxSingleton<HxIO>.Ins.LoadItem(ClientItemData.Instance.GetClientItemCtrl(dropId).icon);
                case DropType.STONE:
                    // Stones are looked up at level 1, which reads entry 0 of the stone's level
                    // array.
                    return HxSingleton<HxIO>.Ins.LoadStone(ClientStoneData.Instance.GetStoneCtrl(dropId, 1).icon);
                default:
                    return null;
            }
        }
    }

    public string Name
    {
        get
        {
            // Card chips get a "(shadow)" suffix and equipment chips get a "[ff0000](part)[-]"
            // suffix. Any drop type not listed gives null.
            switch ((DropType)dropType)
            {
                case DropType.CARD:
                    return ClientCardData.Instance.GetClientCardCtrl(dropId).name;
                case DropType.CardChip:
                    return ClientCardData.Instance.GetClientCardCtrl(dropId).name + "(shadow)";
                case DropType.EquipmentChip:
                    return ClientEquipment.Instance.GetEquipCtrl(dropId).name + "[ff0000](part)[-]";
                case DropType.EQUIP:
                    return ClientEquipment.Instance.GetEquipCtrl(dropId).name;
                case DropType.ITEM:
                    return ClientItemData.Instance.GetClientItemCtrl(dropId).name;
                case DropType.STONE:
                    return ClientStoneData.Instance.GetStoneCtrl(dropId, 1).name;
                default:
                    return null;
            }
        }
    }
}
