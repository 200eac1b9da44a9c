/*
 * Turns drop ids into display data. LoadConfig, run after Init has registered the instance and set
 * the key, checks the JSON text with GameTools.MD5Right and fills dic, which maps a drop id to an
 * array of entries, each holding a type code, a target id and a count. The other methods read
 * those entries and, by the DropType taken from each type, fetch names and icons from the card,
 * skill, item, stone and equipment tables and load textures through HxSingleton<HxIO>.Ins. Some
 * return result objects, while SetVipDropView writes straight into a mall view item.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClientDropData : ClientDataBase {
    private string configKey;
    private static ClientDropData instance;
    //dictionary中的参数就是一个id，对应的又很多个info
    public Dictionary<string, ClientDropCtrl[]> dic;

    private ClientDropData() {

    }

    public static ClientDropData Instance {
        get {
            if (instance == null) {
                instance = new ClientDropData();
            }
            return instance;
        }
    }

    public override void Init() {
        InitData.Instance.clientDataList.Add(this);
        configKey = "drop_md5";
    }

    public override void LoadConfig()
    {
        var textAsset = (TextAsset)InitData.Instance.bundle.Load(configKey);
        // A failed check prompts the player and hooks the quit-on-confirm callback, leaving dic
        // unassigned so the lookups below have nothing to read.
        if (!GameTools.MD5Right(configKey, textAsset.text))
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            InitCallBack();
            return;
        }
        dic = JsonUtil.DeserializeObject<Dictionary<string, ClientDropCtrl[]>>(textAsset.text);//从string中，把数据转换到dic中
    }
    public List<Texture> GetDropIcon(string id)
    {
        List<Texture> texs = new List<Texture>();
        // An id with no drop entry is taken as an item id and answered with that item's single
        // icon from ClientItemData.datas.
        if (!dic.ContainsKey(id))
        {
            texs.Add(HxSingleton<HxIO>.Ins.LoadItem(ClientItemData.Instance.datas[id].icon));
            return texs;
        }
        ClientDropCtrl[] dropCtrls = dic[id];
        foreach (ClientDropCtrl ctrl in dropCtrls)
        {
            // type is stored as numeric text and parsed with int.Parse, which throws
            // FormatException on non-numeric text, then cast to DropType. Types with no case here,
            // such as the chip types and HUOLI, add nothing, so the list can be shorter than the
            // entry array.
            switch ((DropType)(int.Parse(ctrl.type)))//从控制类型中读出对应的类型
            {
                case DropType.SKILL://根据type判断返回对应的icon
                    string iconName = ClientSkillData.Instance.GetClientSkillCtrl(ctrl.id).icon;
                    texs.Add(HxSingleton<HxIO>.Ins.LoadSkill(iconName));
                    break;
                case DropType.ITEM:
                    string itemIconName = ClientItemData.Instance.GetClientItemCtrl(ctrl.id).icon;
                    texs.Add(HxSingleton<HxIO>.Ins.LoadItem(itemIconName));
                    break;
                case DropType.STONE:
                    // Stone icons come from the first entry of the stone's attribute list.
                    string stoneIconName = ClientStoneData.Instance.datasAttribute[ctrl.id][0].icon;
                    texs.Add(HxSingleton<HxIO>.Ins.LoadStone(stoneIconName));
                    break;
                case DropType.EQUIP:
                    string equipIconName = ClientEquipment.Instance.GetEquipCtrl(ctrl.id).icon;
                    texs.Add(HxSingleton<HxIO>.Ins.LoadEquip(equipIconName));
                    break;
                case DropType.GEM:
                    // Currency-like types have no per-id data and load a fixed texture by name.
                    texs.Add(HxSingleton<HxIO>.Ins.LoadOther("gem"));
                    break;
                case DropType.ST:
                    texs.Add(HxSingleton<HxIO>.Ins.LoadOther("st"));
                    break;
                case DropType.SP:
                    texs.Add(HxSingleton<HxIO>.Ins.LoadOther("sp"));
                    break;
                case DropType.CARD:
                    string cardiconName = ClientCardData.Instance.dic[ctrl.id].icon;
                    texs.Add(HxSingleton<HxIO>.Ins.LoadPetIcon(cardiconName));
                    break;
                case DropType.EXP:
                    texs.Add(HxSingleton<HxIO>.Ins.LoadOther("exp"));
                    break;
                case DropType.GOLD:
                    texs.Add(HxSingleton<HxIO>.Ins.LoadOther("gold"));
                    break;
            }
        }
        return texs;
    }
    //返回第一个掉落的数量
    public int GetDropCount(string id)
    {
        // With entries of count 5 and then 2 this returns 5. An id missing from dic throws
        // KeyNotFoundException, and an empty array throws IndexOutOfRangeException.
        return dic[id][0].count;
    }

    /// <summary>
    /// 获取一个掉落详情包含的信息
    /// </summary>
    /// <param name="dropId"></param>
    /// <returns></returns>
    public TowerAwardInfoCtrl GetTowerAwardCtrl(string dropId) {
        TowerAwardInfoCtrl towerCtrl = new TowerAwardInfoCtrl();
        ClientDropCtrl[] dropctrols = dic[dropId];
        // The three lists fill at different rates: counts gets one value per entry whatever its
        // type, texs one per entry with a handled type, and names only for types that add one,
        // which leaves out ST, SP and EXP. For entries GOLD, EXP, ITEM the result holds three
        // counts, three textures and two names, so a name's index need not match its count's.
        List<int> count = new List<int>();
        List<string> names = new List<string>();
        List<Texture> texs = new List<Texture>();
        foreach (ClientDropCtrl ctrl in dropctrols) {
            // Parsed the same way as in GetDropIcon; an unhandled type adds only its count.
            switch ((DropType)int.Parse(ctrl.type)) {
                case DropType.SKILL:
                    ClientSkillCtrl skillCtrl = ClientSkillData.Instance.GetClientSkillCtrl(ctrl.id);
                    texs.Add(HxSingleton<HxIO>.Ins.LoadSkill(skillCtrl.icon));
                    names.Add(skillCtrl.name);
                    break;
                case DropType.ITEM:
                    ClientItemCtrl itemCtrl = ClientItemData.Instance.GetClientItemCtrl(ctrl.id);
                    texs.Add(HxSingleton<HxIO>.Ins.LoadItem(itemCtrl.icon));
                    names.Add(itemCtrl.name);
                    break;
                case DropType.STONE:
                    ClientStoneAttributeCtrl stoneCtrl = ClientStoneData.Instance.datasAttribute[ctrl.id][0];
                    texs.Add(HxSingleton<HxIO>.Ins.LoadStone(stoneCtrl.icon));
                    names.Add(stoneCtrl.name);
                    break;
                case DropType.EQUIP:
                    ClientEquipmentCtrl equipCtrl = ClientEquipment.Instance.GetEquipCtrl(ctrl.id);
                    texs.Add(HxSingleton<HxIO>.Ins.LoadEquip(equipCtrl.icon));
                    names.Add(equipCtrl.name);
                    break;
                case DropType.GEM:
                    texs.Add(HxSingleton<HxIO>.Ins.LoadOther("gem"));
                    // GEM and GOLD names come from the language table, since they have no id to
                    // look up.
                    names.Add(ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_51));
                    break;
                case DropType.ST:
                    texs.Add(HxSingleton<HxIO>.Ins.LoadOther("st"));
                    break;
                case DropType.SP:
                    texs.Add(HxSingleton<HxIO>.Ins.LoadOther("sp"));
                    break;
                case DropType.CARD:
                    ClientCardCtrl cardCtrl = ClientCardData.Instance.dic[ctrl.id];
                    texs.Add(HxSingleton<HxIO>.Ins.LoadPetIcon(cardCtrl.icon));
                    names.Add(cardCtrl.name);
                    break;
                case DropType.EXP:
                    texs.Add(HxSingleton<HxIO>.Ins.LoadOther("exp"));
                    break;
                case DropType.GOLD:
                    texs.Add(HxSingleton<HxIO>.Ins.LoadOther("gold"));
                    names.Add(ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_166));
                    break;
            }
            // Added after the switch, so every entry contributes a count.
            count.Add(ctrl.count);
        }
        towerCtrl.counts = count;
        towerCtrl.iconTexs = texs;
        towerCtrl.names = names;
        return towerCtrl;
    }

    /// <summary>
    /// 主要是为了获取对应的掉落的贴图资源
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public Texture GetDropIcon(string id,DropType type)
    {
        // Single-entry variant: the caller passes the type, so nothing is parsed. CARD goes
        // through GetClientCardCtrl, and any type without a case, such as the chip types and
        // HUOLI, gives null.
        switch (type)
        {
            case DropType.CARD:
                return HxSingleton<HxIO>.Ins.LoadPetIcon(ClientCardData.Instance.GetClientCardCtrl(id).icon);
            case DropType.SKILL:
                return HxSingleton<HxIO>.Ins.LoadSkill(ClientSkillData.Instance.GetClientSkillCtrl(id).icon);
            case DropType.ITEM:
                return HxSingleton<HxIO>.Ins.LoadItem(ClientItemData.Instance.GetClientItemCtrl(id).icon);
            case DropType.STONE:
                return HxSingleton<HxIO>.Ins.LoadStone(ClientStoneData.Instance.datasAttribute[id][0].icon);
            case DropType.EQUIP:
                return HxSingleton<HxIO>.Ins.LoadEquip(ClientEquipment.Instance.GetEquipCtrl(id).icon);
            case DropType.GEM:
                return HxSingleton<HxIO>.Ins.LoadOther("gem");
            case DropType.ST:
                return HxSingleton<HxIO>.Ins.LoadOther("st");
            case DropType.SP:
                return HxSingleton<HxIO>.Ins.LoadOther("sp");
            case DropType.EXP:
                return HxSingleton<HxIO>.Ins.LoadOther("exp");
            case DropType.GOLD:
                return HxSingleton<HxIO>.Ins.LoadOther("gold");
            default:
                return null;
        }
    }
    /// <summary>
    /// 获得掉落的元素名字
    /// </summary>
    /// <param name="id"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    public string GetDropName(string id,DropType type)
    {
        // EXP and GOLD return fixed English text rather than a language entry; GEM, ST, SP and
        // other unlisted types give an empty string.
        switch (type)
        {
            case DropType.CARD:
                return ClientCardData.Instance.GetClientCardCtrl(id).name;
            case DropType.SKILL:
                return ClientSkillData.Instance.GetClientSkillCtrl(id).name;
            case DropType.ITEM:
                return ClientItemData.Instance.GetClientItemCtrl(id).name;
            case DropType.STONE:
                return ClientStoneData.Instance.datasAttribute[id][0].name;
            case DropType.EQUIP:
                return ClientEquipment.Instance.GetEquipCtrl(id).name;
            case DropType.EXP:
                return "EXP";
            case DropType.GOLD:
                return "gold";
            default:
                return string.Empty;
        }
    }

    public void SetVipDropView(GameUI_Ctrl_MallLiBaoViewItem viewItem,ClientDropCtrl dropCtrl)//为View赋值
    {
        // The count label is written before the switch, so it is set for every type, including
        // CARD and the chip types, whose name and icon the switch leaves as they were.
        DropType _type = (DropType) int.Parse(dropCtrl.type);
        viewItem.countLabel.text = dropCtrl.count.ToString();
        switch (_type)
        {
            case DropType.SKILL:
                ClientSkillCtrl skillCtrl = ClientSkillData.Instance.GetClientSkillCtrl(dropCtrl.id);
                viewItem.nameLabel.text = skillCtrl.name;
                viewItem.iconTex.mainTexture = HxSingleton<HxIO>.Ins.LoadSkill(skillCtrl.icon);
                // Only skills show a quality frame, named "Q_" plus the quality, so quality 3
                // gives "Q_3"; every other handled case hides the sprite's GameObject.
                viewItem.quaSprite.spriteName = "Q_" + skillCtrl.quality;
                break;
            case DropType.ITEM:
                ClientItemCtrl itemCtrl = ClientItemData.Instance.GetClientItemCtrl(dropCtrl.id);
                viewItem.nameLabel.text = itemCtrl.name;
                viewItem.iconTex.mainTexture = HxSingleton<HxIO>.Ins.LoadItem(itemCtrl.icon);
                viewItem.quaSprite.gameObject.SetActive(false);
                break;
            case DropType.STONE:
                ClientStoneAttributeCtrl stoneCtrl = ClientStoneData.Instance.datasAttribute[dropCtrl.id][0];
                viewItem.nameLabel.text = stoneCtrl.name;
                viewItem.iconTex.mainTexture = HxSingleton<HxIO>.Ins.LoadStone(stoneCtrl.icon);
                viewItem.quaSprite.gameObject.SetActive(false);
                break;
            case DropType.EQUIP:
                ClientEquipmentCtrl equipCtrl = ClientEquipment.Instance.GetEquipCtrl(dropCtrl.id);
                viewItem.nameLabel.text = equipCtrl.name;
                viewItem.iconTex.mainTexture = HxSingleton<HxIO>.Ins.LoadEquip(equipCtrl.icon);
                viewItem.quaSprite.gameObject.SetActive(false);
                break;
            case DropType.GEM:
                viewItem.nameLabel.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_51);
                viewItem.iconTex.mainTexture = HxSingleton<HxIO>.Ins.LoadOther("gem");
                viewItem.quaSprite.gameObject.SetActive(false);
                break;
            case DropType.ST:
                viewItem.nameLabel.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_306);
                viewItem.iconTex.mainTexture = HxSingleton<HxIO>.Ins.LoadOther("st");
                viewItem.quaSprite.gameObject.SetActive(false);
                break;
            case DropType.SP:
                viewItem.nameLabel.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_307);
                viewItem.iconTex.mainTexture = HxSingleton<HxIO>.Ins.LoadOther("sp");
                viewItem.quaSprite.gameObject.SetActive(false);
                break;
            case DropType.EXP:
                viewItem.nameLabel.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_308);
                viewItem.iconTex.mainTexture = HxSingleton<HxIO>.Ins.LoadOther("exp");
                viewItem.quaSprite.gameObject.SetActive(false);
                break;
            case DropType.GOLD:
                viewItem.nameLabel.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_166);
                viewItem.iconTex.mainTexture = HxSingleton<HxIO>.Ins.LoadOther("gold");
                viewItem.quaSprite.gameObject.SetActive(false);
                break;
            default:
                break;
        }
    }

    public InfecDropCtrl GetInfecDropView(ClientDropCtrl dropCtrl) {
        // Builds a detail record for one entry; chip types share their base type's lookup, get a
        // language suffix on the name and report the base type in ctrl.type.
        InfecDropCtrl ctrl = new InfecDropCtrl();
        DropType _type = (DropType)int.Parse(dropCtrl.type);
        switch (_type) {
            case DropType.CARD:
            case DropType.CardChip:
                ClientCardCtrl cardCtrl = ClientCardData.Instance.GetClientCardCtrl(dropCtrl.id);
                // A CardChip appends LANG_53 to the card name; ctrl.type is CARD either way.
                if (_type == DropType.CardChip) {
                    ctrl.name = cardCtrl.name + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_53);
                } else {
                    ctrl.name = cardCtrl.name;
                }
                ctrl.Describe = cardCtrl.desc;
                ctrl.icon = HxSingleton<HxIO>.Ins.LoadPetIcon(cardCtrl.icon);
                // Card frames load from the pet-icon set as "Q_Lv" plus the quality, so quality 4
                // gives "Q_Lv4"; skill frames instead use "Q_" plus the quality from the skill
                // set.
                ctrl.qualityIcon = HxSingleton<HxIO>.Ins.LoadPetIcon("Q_Lv" + cardCtrl.quality);
                ctrl.type = DropType.CARD;
                break;
            case DropType.SKILL:
            case DropType.SkillChip:
                ClientSkillCtrl skillCtrl = ClientSkillData.Instance.GetClientSkillCtrl(dropCtrl.id);
                // SkillChip and EquipmentChip both append LANG_50. Describe is not set for skills,
                // so it stays null.
                if (_type == DropType.SkillChip) {
                    ctrl.name = skillCtrl.name + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_50);
                } else {
                    ctrl.name = skillCtrl.name;
                }
                ctrl.icon = HxSingleton<HxIO>.Ins.LoadSkill(skillCtrl.icon);
                ctrl.qualityIcon = HxSingleton<HxIO>.Ins.LoadSkill("Q_" + skillCtrl.quality);
                ctrl.type = DropType.SKILL;
                break;
            case DropType.ITEM:
                ClientItemCtrl itemCtrl = ClientItemData.Instance.GetClientItemCtrl(dropCtrl.id);
                ctrl.name = itemCtrl.name;
                ctrl.icon = HxSingleton<HxIO>.Ins.LoadItem(itemCtrl.icon);
                // Items, GEM and GOLD use the item texture "bg" as their frame; stones, equipment,
                // ST, SP, EXP and HUOLI get a null frame.
                ctrl.qualityIcon = HxSingleton<HxIO>.Ins.LoadItem("bg");
                ctrl.type = DropType.ITEM;
                ctrl.Describe = itemCtrl.desc;
                break;
            case DropType.STONE:
                ClientStoneAttributeCtrl stoneCtrl = ClientStoneData.Instance.datasAttribute[dropCtrl.id][0];
                ctrl.name = stoneCtrl.name;
                ctrl.icon = HxSingleton<HxIO>.Ins.LoadStone(stoneCtrl.icon);
                ctrl.qualityIcon = null;
                ctrl.type = DropType.STONE;
                ctrl.Describe = stoneCtrl.desc;
                break;
            case DropType.EQUIP:
            case DropType.EquipmentChip:
                ClientEquipmentCtrl equipCtrl = ClientEquipment.Instance.GetEquipCtrl(dropCtrl.id);
                if (_type == DropType.EquipmentChip) {
                    ctrl.name = equipCtrl.name + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_50);
                } else {
                    ctrl.name = equipCtrl.name;
                }
                ctrl.icon = HxSingleton<HxIO>.Ins.LoadEquip(equipCtrl.icon);
                ctrl.qualityIcon = null;
                ctrl.type = DropType.EQUIP;
                ctrl.Describe = equipCtrl.desc;
                break;
            case DropType.GEM:
                ctrl.name = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_51);
                ctrl.icon = HxSingleton<HxIO>.Ins.LoadOther("gem");
                ctrl.qualityIcon = HxSingleton<HxIO>.Ins.LoadItem("bg");
                ctrl.type = DropType.GEM;
                break;
            case DropType.ST:
                ctrl.name = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_306);
                ctrl.icon = HxSingleton<HxIO>.Ins.LoadOther("st");
                ctrl.qualityIcon = null;
                ctrl.type = DropType.ST;
                break;
            case DropType.SP:
                ctrl.name = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_307);
                ctrl.icon = HxSingleton<HxIO>.Ins.LoadOther("sp");
                ctrl.qualityIcon = null;
                ctrl.type = DropType.SP;
                break;
            case DropType.EXP:
                ctrl.name = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_308);
                ctrl.icon = HxSingleton<HxIO>.Ins.LoadOther("exp");
                ctrl.qualityIcon = null;
                ctrl.type = DropType.EXP;
                break;
            case DropType.GOLD:
                ctrl.name = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_166);
                ctrl.icon = HxSingleton<HxIO>.Ins.LoadOther("gold");
                ctrl.qualityIcon = HxSingleton<HxIO>.Ins.LoadItem("bg");
                ctrl.type = DropType.GOLD;
                break;
            case DropType.HUOLI:
                ctrl.name = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_309);
                ctrl.icon = HxSingleton<HxIO>.Ins.LoadOther("huoli");
                ctrl.qualityIcon = null;
                ctrl.type = DropType.HUOLI;
                break;
            // Unlisted types leave every field at its default except count, which is copied after
            // the switch for all types.
            default:
                break;
        }
        ctrl.count = dropCtrl.count;
        return ctrl;
    }
}

//一个id对应的多个表格的数据
public class ClientDropCtrl {
    public int count;
    /// <summary>
    /// Numeric text cast to DropType by the methods above; id names a card, skill, item, stone or
    /// equipment entry according to it and is not read for GEM, ST, SP, EXP, GOLD or HUOLI.
    /// </summary>
    public string type;
    public string id;
    public int probability;//万分一
    public int level;

    public ClientDropCtrl() {
    }
}

public class VipDropViewCtrl
{
    public Texture icon;
    public UISprite quality;
    public string name;
    public int count;
}

/// <summary>
/// Result of GetInfecDropView; type holds the base type, so chip drops report CARD, SKILL or EQUIP.
/// </summary>
public class InfecDropCtrl
{
    public Texture icon;
    public Texture qualityIcon;
    public string name;
    public int count;
    public DropType type;
    public string Describe;
}

/// <summary>
/// Result of GetTowerAwardCtrl, whose lists can differ in length as traced there.
/// </summary>
public class TowerAwardInfoCtrl
{
    public List<string> names;
    public List<int> counts;
    public List<Texture> iconTexs;
}
