/*
 * Manages one slot of the refine material tray, which is either empty or holds a whole equipment
 * item or a stack of its chips. Init empties the slot and hides the reduce button. ShowItem fills
 * the slot, shows the button and keeps equipId and isEquip on the slot.
 */
using UnityEngine;

public class GameUI_Ctrl_EquipmentRefine : MonoBehaviour
{

    public UITexture icon;
    public UILabel count;
    public UILabel eqType;
    public UISprite btn_Reduce;
    public int index;
    public string equipId;
    public bool isEquip;

    public void Init()
    {
        icon.enabled = false;
        btn_Reduce.gameObject.SetActive(false);
        count.text = string.Empty;
        eqType.text = string.Empty;
    }

    public void ShowItem(string equipId, bool isEquip)
    {
        this.equipId = equipId;
        this.isEquip = isEquip;
        icon.enabled = true;
        btn_Reduce.gameObject.SetActive(true);
        // A whole item reads GameEquipment.dic and always shows X1. Parts read
        // ClientEquipment.dic, show the owned chip count such as X5, and are labelled "Part".
        if (isEquip)
        {
            GameEquipmentCtrl g = GameEquipment.Instance.dic[equipId];
            icon.mainTexture = HxSingleton<HxIO>.Ins.LoadEquip(g.icon);
            count.text = "X1";
            eqType.text = string.Empty;
        }
        else
        {
            ClientEquipmentCtrl e = ClientEquipment.Instance.dic[equipId];
            icon.mainTexture = HxSingleton<HxIO>.Ins.LoadEquip(e.icon);
            count.text = "X" + GameEquipment.Instance.chipDic[equipId].Count;
            eqType.text = "Part";
        }
    }
    
}
