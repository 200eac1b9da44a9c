/*
 * Models bonus "luck" links for a card and the objects each link requires. GameLuckCtrl.InitLuck
 * splits a config string on underscores. The last part is the luck id, whose config gives name,
 * value and stat type. Each earlier part becomes a GameLuckObjCtrl that resolves its display name.
 * A luck is open only when its owning card is on a team and every object reports beGet.
 * GameCardCtrl.GetLuckyVal sums val over open lucks.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class GameLuckCtrl
{
    public string petId;
    public string id;
    public string luckyName;
    public LuckyObjType objType;//幸运角色类型
    public Dictionary<string, GameLuckObjCtrl> luckyDic;
    public GameProType type;
    public GameLuckValueType valueType;
    public int val;

    /// <summary>
    /// 是否开启
    /// </summary>
    public bool open
    {
        get
        {
            // The owning card is looked up by petId, so petId must be set and present in
            // GameCards. An empty luckyDic makes any team card open.
            if (GameCards.Instance.dic[petId].teamIndex == -1) return false;
            foreach (GameLuckObjCtrl ctrl in this.luckyDic.Values)
            {
                if (!ctrl.beGet) return false;
            }
            return true;
        }
    }
    /// <summary>
    /// 描述
    /// </summary>
    public string description
    {
        get
        {
            string back = string.Empty;
            #region 头
            // Equipment and Skill share the same prefix.
            switch (this.objType)
            {
                case LuckyObjType.Card:
                    back += "with the ";
                    break;
                case LuckyObjType.Equipment:
                    back += "Equip ";
                    break;
                case LuckyObjType.Skill:
                    back += "Equip ";
                    break;
            }
            foreach (GameLuckObjCtrl ctrl in this.luckyDic.Values)
            {
                // Appends the names of all required objects, each styled by whether it is
                // currently obtained.
                back += ctrl.showName;
            }
            #endregion
            switch (this.objType)
            {
                case LuckyObjType.Card:
                    back += ",increase ";
                    break;
                case LuckyObjType.Equipment:
                    back += ",increase ";
                    break;
                case LuckyObjType.Skill:
                    back += ",increase ";
                    break;
            }
            back += val.ToString();
            back += "points";
            switch (this.type)
            {
                case GameProType.STRENGTH:
                    back += "Strength";
                    break;
                case GameProType.INTELLIGENCE:
                    back += "Intelligence";
                    break;
                case GameProType.ARTIFICE:
                    back += "Artifice";
                    break;
                default:
                    break;
            }
            return back;
        }
    }

    /// <summary>
    /// 展示的幸运名字
    /// </summary>
    public string showLuckyName
    {
        get
        {
            if (this.open)
            {
                // Open lucks get the same highlight markup that obtained objects use in showName.
                return "[fcff00]" + this.luckyName + "[-]";
            }
            else
            {
                return this.luckyName;
            }
        }
    }

    public void InitLuck(string luckData)
    {
        // For example, a three-part string gives the third part as the luck id and the first two
        // as required objects. The object type comes from the first part only.
        string[] parts = luckData.Split('_');
        id = parts[parts.Length - 1];
        luckyDic = new Dictionary<string, GameLuckObjCtrl>();
        for (int i = 0; i < parts.Length - 1; i++)
        {
            string str = parts[i];
            if (i == 0)
            {
                if (str.Contains("pet"))
                {
                    this.objType = LuckyObjType.Card;
                }
                else if (str.Contains("eqp"))
                {
                    this.objType = LuckyObjType.Equipment;
                }
                else
                {
                    this.objType = LuckyObjType.Skill;
                }
            }
            // Dictionary.Add throws if the same part appears twice. selfId copies petId, so petId
            // must be set before this call.
            luckyDic.Add(str, new GameLuckObjCtrl());
            luckyDic[str].id = str;
            luckyDic[str].selfId = this.petId;
            luckyDic[str].Init();
        }
        // The luck id must exist in ClientLuckData, since its fields are read without a null
        // check.
        ClientLuckCtrl ctrl = ClientLuckData.Instance.GetLuck(id);
        this.luckyName = ctrl.luckName;
        this.val = ctrl.value;
        this.type = (GameProType)ctrl.type;
    }
}

public class GameLuckObjCtrl
{
    public string id;
    public string name;

    /// <summary>
    /// 将要用于关联幸运对象(卡牌、装备、技能)是否获得的卡(也就是selfId所对应的卡)的id
    /// </summary>
    public string selfId;

    /// <summary>
    /// 用于展示的名字
    /// </summary>
    public string showName
    {
        get
        {
            if (this.beGet)
            {
                return " [fcff00]<" + this.name + ">[-] ";
            }
            else
            {
                return " <" + this.name + "> ";
            }
        }
    }

    public void Init()
    {
        // Card ids try the suffixes _1 to _6 and take the first config entry found. If none
        // matches, name stays null.
        if (id.Contains("pet"))
        {
            for (int i = 1; i <= 6; i++)
            {
                string str = id + "_" + i.ToString();
                if (ClientCardData.Instance.dic.ContainsKey(str))
                {
                    this.name = ClientCardData.Instance.GetClientCardCtrl(str).name;
                    break;
                }
            }
        }
        else if (this.id.Contains("eqp"))
        {
            this.name = ClientEquipment.Instance.GetEquipCtrl(this.id).name;
        }
        else
        {
            this.name = ClientSkillData.Instance.GetClientSkillCtrl(this.id).name;
        }
    }

    /// <summary>
    /// 是否获得与指定物品(selfId)配套的指定角色(这个角色在判断获得之前可能已经是确定类型的id)
    /// </summary>
    public bool beGet
    {
        get
        {
            //如果没有相应的卡，则判断为没有取得
            if (!GameCards.Instance.dic.ContainsKey(this.selfId))
            {
                // Nothing counts as obtained unless the owning card exists and is on a team.
                return false;
            }
            //如果卡的战斗位置为-1，则判断为没有取得
            if (GameCards.Instance.dic[this.selfId].teamIndex == -1)
            {
                return false;
            }
            if (this.id.Contains("pet"))
            {
                for (int i = 0; i < 6; i++)
                {
                    //获得阵营中的卡
                    if (GameTeam.Instance.teams[i].card != null)
                    {
                        // Compares the text before the first underscore of each team card's cardId
                        // with this id. The loop checks all six team slots, not just the owner's.
                        string str = GameTeam.Instance.teams[i].card.cardId;
                        //分割进化次数
                        string[] parts = str.Split('_');
                        //检测分割后的第一个字符串是否为配套的id(卡牌名称)，如果是，则判断为取得
                        if (parts[0].Equals(this.id))
                        {
                            return true;
                        }
                    }
                }
            }
            else if (this.id.Contains("eqp"))
            {
                //获得卡对应阵营中的装备，并与配套的装备进行比较
                int index = GameCards.Instance.dic[selfId].teamIndex;
                // Equipment must sit in the owner's own team slot.
                foreach (GameEquipmentCtrl ctrl in GameTeam.Instance.teams[index].equipments)
                {
                    if (ctrl != null &&
                        ctrl.equipId.Equals(this.id))
                    {
                        return true;
                    }
                }
            }
            //技能
            else
            {
            }
            // Ids that are neither card nor equipment reach this line and return false, as do
            // unmatched card and equipment ids.
            return false;
        }
    }
}
