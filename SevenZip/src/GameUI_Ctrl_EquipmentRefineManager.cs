/*
 * Shows the player's refinable equipment in a scrolling list that reuses a fixed set of item
 * slots. Init fills each slot from GameEquipment's refine-sorted list and hides the slots that
 * have no entry. When there are at least seven entries, Update calls CheckPos every frame.
 * CheckPos moves the slot at one end of `list` to the other end and gives it the entry seven
 * places before or after. Which items are marked as chosen comes from
 * GameUI_GameEquipmentChoose_Refine.instance.tempChooseEquipList, which ClickEquip edits and
 * CheckState reads.
 */
using UnityEngine;
using System.Collections.Generic;
public class GameUI_Ctrl_EquipmentRefineManager : MonoBehaviour
{
    /// <summary>
    /// The fixed slot components, in their original order; each slot's baseIndex is its starting
    /// position in the data.
    /// </summary>
    public List<GameUI_Ctrl_EquipmentItemRefine> equips;
    /// <summary>
    /// The same slots in current on-screen order, top first, which CheckPos rotates; Init writes
    /// into it by index, so it must already hold at least as many entries as `equips`.
    /// </summary>
    public List<GameUI_Ctrl_EquipmentItemRefine> list;
    public GameObject triggerObj;
    /// <summary>
    /// Turns slot recycling on or off; Init sets it only when there are seven or more entries,
    /// because CheckPos reads list[0] through list[6].
    /// </summary>
    public bool needChange=false;
    
    public bool openOver=false;
    public EquipmentPositionType equipType;

    //初始化好那邊 讓這邊更新
    public List<GameEquipmentCtrl> gameEquipList;
    public UITable table;
    public UILabel emptyTag;
    public void Awake()
    {
        Init();
    }

    public void Clear()
    {
        // Each slot's Clear runs before its entry is nulled and the list emptied, and this is done
        // for both lists.
        for (int i = 0; i < equips.Count; i++)
        {
            equips[i].Clear();
            equips[i] = null;
        }
        equips.Clear();
        for (int i = 0; i < list.Count; i++)
        {
            list[i].Clear();
            list[i] = null;
        }
        list.Clear();
        emptyTag = null;
    }
    public void Init()
    {
        gameEquipList = GameEquipment.Instance.SortEquipment_Refine();
        // The empty-list label is shown only when no equipment can be refined.
        if (gameEquipList.Count == 0)
        {
            emptyTag.enabled = true;
        }
        else
        {
            emptyTag.enabled = false;
        }
        if (gameEquipList.Count >= 7)
        {
            needChange = true;
        }
        else
        {
            needChange = false;
        }
        int count = gameEquipList.Count;

        // Moving the panel back to local y 0 and zeroing the clip offset returns the view to the
        // top, so it matches the slots, whose indices are reset to baseIndex just below.
        gameObject.transform.localPosition = new Vector3(transform.localPosition.x, 0f,0f);
        Vector4 clipRegion = gameObject.GetComponent<UIPanel>().clipRange;
        clipRegion.y = 0f;
        gameObject.GetComponent<UIPanel>().clipRange = clipRegion;
        for (int i = 0; i < equips.Count; i++)
        {
            list[i] = equips[i];
            equips[i].index = equips[i].baseIndex;
            // Slot i shows data entry i while i is at most count-1; with 4 entries, slots 0 to 3
            // are filled and the others are hidden.
            if (i <=count-1)
            {
                equips[i].equipmentId = gameEquipList[i].id;
                equips[i].Init();
                equips[i].gameObject.SetActive(true);
                CheckState(equips[i]);
            }
            else
            {
                equips[i].gameObject.SetActive(false);
            }
        }
        // Asks the UITable to lay the active slots out again, with sorting turned off.
        table.repositionNow = true;
        table.sorted = false;
    }
    void Update()
    {
        if (needChange)
        {
            CheckPos();
        }
    }
    public void CheckPos()
    {
        // CheckPos treats list[0] and list[6] as the visible top and bottom slots.
        GameObject first = list[0].gameObject;
		GameObject last = list[6].gameObject;
        
        float dis1 = first.transform.position.y - triggerObj.transform.position.y;
        float dis2 = last.transform.position.y - triggerObj.transform.position.y;
        // Adds the vertical offsets of the top and bottom slots from the trigger object. A sum
        // below -150 means the content sits low, so the bottom slot is moved to the top; a sum
        // above 150 moves the top slot to the bottom.
        float sum = dis1 + dis2;
         if (sum < -150f)
         {
             // If the top slot already shows entry 0, nothing is moved up. Otherwise the bottom
             // slot goes up 952 units and steps back seven entries; for example, a slot showing
             // entry 13 goes to the top and shows entry 6.
             if (!Topest())
             {
                 list[6].gameObject.transform.localPosition += new Vector3(0, 952f, 0);
                 GameUI_Ctrl_EquipmentItemRefine temp = list[6];
                 list.RemoveAt(6);
                 list.Insert(0, temp);
                 temp.index -= 7;
                 temp.equipmentId = gameEquipList[temp.index].id;
                 temp.Init();
				 CheckState (temp);
             }
         }
         else if (sum > 150f)
         {
             if (!Butest())
             {
                 GameUI_Ctrl_EquipmentItemRefine firstItem = list[0];
                 // Stops when the top slot has no entry seven places ahead; with 10 entries, a
                 // slot at index 3 may not become 10.
                 if (firstItem.index + 7 >= gameEquipList.Count)
                 {
                     return;
                 }
                 list[0].gameObject.transform.localPosition -= new Vector3(0, 952f, 0);
                 list.RemoveAt(0);
                 list.Add(firstItem);
                 // A slot at index 2 moves to the bottom and shows entry 9, so its index stays a
                 // valid position in gameEquipList.
                 firstItem.index += 7;
                 firstItem.equipmentId = gameEquipList[firstItem.index].id;
                 firstItem.Init();
				 CheckState (firstItem);
                 
             }
         }
    }
    public bool Topest()
    {
        // True when the top slot shows the first entry, so the list cannot move further up.
        if (list[0].index == 0)
        {
            return true;
        }
        return false;
    }
    public bool Butest()
    {
        // True when the bottom slot shows the last entry or a later one, so the list cannot move
        // further down.
        if (list[6].index >= gameEquipList.Count-1)
        {
            return true;
        }
        return false;
    }
	public void Over(){
		openOver = true;
	}
    /// <summary>
    /// 点击具体物品
    /// </summary>
    /// <param name="obj"></param>
    public void ClickEquip(GameObject obj)
    {
        GameUI_Ctrl_EquipmentItemRefine temp = obj.GetComponent<GameUI_Ctrl_EquipmentItemRefine>();
        // Clicking a chosen item clears its mark and removes its id from the shared choice list.
        // Clicking an unchosen item adds it only if the choose screen allows another item; if not,
        // a notice is shown.
        if (ContainId(temp.equipmentId))
        {
            temp.RemoveTag();
            GameUI_GameEquipmentChoose_Refine.instance.tempChooseEquipList.Remove(temp.equipmentId);
        }
        else
        {
            if (GameUI_GameEquipmentChoose_Refine.instance.IfCanAddItem())
            {
                temp.AddTag();
                GameUI_GameEquipmentChoose_Refine.instance.tempChooseEquipList.Add(temp.equipmentId);
            }
            else { 
                GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_382));
                GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            }
        }
        // The choose screen updates its count after every click, whatever the outcome.
        GameUI_GameEquipmentChoose_Refine.instance.ShowNum();
    }
    /// <summary>
    /// address:点击具体物品==>是否被重选定
    /// </summary>
    /// <param name="equipment">Equipment.</param>
    public void CheckState(GameUI_Ctrl_EquipmentItemRefine equipment)
    {
        // Recycled slots call this after their equipment changes, so the mark matches the shared
        // choice list and not the slot's earlier entry.
        if (ContainId(equipment.equipmentId))
        {
            equipment.AddTag();
        }
        else
        {
            equipment.RemoveTag();
        }

    }
    /// <summary>
    /// address:当前选择的数据里是否包含这个ID
    /// </summary>
    /// <param name="id">Identifier.</param>
    public bool ContainId(string id)
    {
        // Compares ids one by one using string Equals.
        for (int i = 0; i < GameUI_GameEquipmentChoose_Refine.instance.tempChooseEquipList.Count; i++)
        {
            if (GameUI_GameEquipmentChoose_Refine.instance.tempChooseEquipList[i].Equals(id))
            {
                return true;
            }
        }
        return false;
    }
}
