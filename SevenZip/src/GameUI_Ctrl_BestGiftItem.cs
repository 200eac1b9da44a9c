/*
 * One cell in a gift grid. Init(bool) either deactivates the cell or blanks it into an empty
 * background slot. Init(id, type, count) fills it with an icon, a name, a count and an optional
 * tag chosen by drop type. ShowSelect and HideSelect toggle the highlight texture. Clear drops
 * every widget reference.
 */
using UnityEngine;

public class GameUI_Ctrl_BestGiftItem : MonoBehaviour
{
    public UITexture icon_bg;
    public UITexture icon;
    public UITexture selected;

    public UILabel num;
    /// <summary>
    /// This field hides the inherited Object.name, so inside this class name means the label.
    /// </summary>
    public UILabel name;
    public UILabel typeLabel;

    //用作背后的空格子
    public int index;

    /// <summary>
    /// These hold the values from the last Init(id, type, count) call.
    /// </summary>
    public string id;
    public string type;
    public int count;

    /// <summary>
    /// Call this only when discarding the cell: every other method dereferences these fields.
    /// </summary>
    public void Clear()
    {
        icon_bg = null;
        icon = null;
        selected = null;

        num = null;
        name = null;
        typeLabel = null;
    }

    //初始化形状,是否置灰
    public void Init(bool isHideBG)
    {
        // true hides the whole object. false keeps it active but blanks every widget, leaving it
        // as an empty background slot.
        if (isHideBG)
        {
            this.gameObject.SetActive(false);
        }
        else
        {
            selected.enabled = false;
            icon.enabled = false;
            icon_bg.enabled = false;
            num.enabled = false;
            name.text = string.Empty;
            typeLabel.text = string.Empty;
        }
    }

    public void Init(string id, string type, int count)
    {
        selected.enabled = false;
        icon.enabled = true;
        num.enabled = true;
        // The tag is cleared first; only the two chip types write it again.
        typeLabel.text = string.Empty;

        this.id = id;
        this.type = type;
        this.count = count;
        {
            // e.g. count 5 shows "X5".
            num.text = "X" + count.ToString();
            // type is a numeric string cast to DropType; text that is not a number makes int.Parse
            // throw FormatException.
            switch ((DropType)(int.Parse(type)))
            {
                case DropType.CARD:
                    
                    icon_bg.enabled = true;
                    icon.mainTexture=ClientDropData.Instance.GetDropIcon(id, DropType.CARD);
                    name.text = ClientDropData.Instance.GetDropName(id, DropType.CARD);
                    // Cards get a quality frame loaded as "Q_Lv" plus the card's quality. id must
                    // be a key of ClientCardData's dic, or the lookup throws KeyNotFoundException.
                    icon_bg.mainTexture = HxSingleton< HxIO>.Ins.LoadPetIcon("Q_Lv" + ClientCardData.Instance.dic[id].quality.ToString());
                    break;

                // Card chips reuse the CARD icon, name and frame and add the "Shadow" tag.
                case DropType.CardChip:
                    icon_bg.enabled = true;
                     icon.mainTexture=ClientDropData.Instance.GetDropIcon(id, DropType.CARD);
                    name.text = ClientDropData.Instance.GetDropName(id, DropType.CARD);
                    icon_bg.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon("Q_Lv" + ClientCardData.Instance.dic[id].quality.ToString());
                    typeLabel.text = "Shadow";
                    break;

                case DropType.EQUIP:
                    icon.mainTexture=ClientDropData.Instance.GetDropIcon(id, DropType.EQUIP);
                    name.text = ClientDropData.Instance.GetDropName(id, DropType.EQUIP);
                    // Only card types show the frame texture.
                    icon_bg.enabled = false;
                    break;
                // Equipment chips reuse the EQUIP icon and name and add the "Part" tag.
                case DropType.EquipmentChip:
                    icon.mainTexture = ClientDropData.Instance.GetDropIcon(id, DropType.EQUIP);
                    name.text = ClientDropData.Instance.GetDropName(id, DropType.EQUIP);
                    icon_bg.enabled = false;
                    typeLabel.text = "Part";
                    break;
                case DropType.ITEM:
                    icon.mainTexture=ClientDropData.Instance.GetDropIcon(id, DropType.ITEM);
                    name.text = ClientDropData.Instance.GetDropName(id, DropType.ITEM);
                    icon_bg.enabled = false;
                    break;
                case DropType.GOLD:
                    icon.mainTexture=ClientDropData.Instance.GetDropIcon(id, DropType.GOLD);
                    name.text = ClientDropData.Instance.GetDropName(id, DropType.GOLD);
                    icon_bg.enabled = false;
                    break;
                case DropType.STONE:
                    icon.mainTexture=ClientDropData.Instance.GetDropIcon(id, DropType.STONE);
                    name.text = ClientDropData.Instance.GetDropName(id, DropType.STONE);
                    icon_bg.enabled = false;
                    break;
                // Other drop types set only the name. icon is still enabled and shows whatever
                // texture it already had, and icon_bg keeps its previous state.
                default:
                    name.text = ClientDropData.Instance.GetDropName(id, (DropType)(int.Parse(type)));
                    break;
            }
        }
    }

    //设置选中
    public void ShowSelect()
    {
        selected.enabled = true;
    }

    //关闭选中
    public void HideSelect()
    {
        selected.enabled = false;
    }






	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

 
}
