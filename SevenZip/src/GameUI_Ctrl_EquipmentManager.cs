/*
 * Runs a recycled seven-row list of full equipment items for equipType, with multi-selection held
 * locally in chooseList. Init loads entries through GameEquipment.SortEquipment, binds the first
 * rows, hides the rest and starts a new empty chooseList, so earlier choices are dropped on each
 * Init. While seven or more entries exist, Update calls CheckPos every frame. CheckPos moves an
 * end row across the block, rebinds it, and then calls CheckState to apply its selection mark from
 * chooseList. ClickEquipmentCtrl adds or removes an id in chooseList with no limit.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUI_Ctrl_EquipmentManager : MonoBehaviour
{

    public List<GameUI_Ctrl_Equipment> equips;
    public List<GameUI_Ctrl_Equipment> list;
    public GameObject triggerObj;

    public bool needChange;
    public bool openOver;

    public EquipmentPositionType equipType;

    public List<GameEquipmentCtrl> gameEquipList;
    //每次开始的时候加载装备数据

    //因为只有 7 个 所以要控制坐标

    public UITable table;

    //选择的装备列表
    public List<string> chooseList;

    public UILabel emptyTag;

    public void Clear()
    {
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
        // SortEquipment decides both which items appear and in what order. Every row index refers
        // to a position in this returned list.
        gameEquipList = GameEquipment.Instance.SortEquipment(equipType);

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


        int tempCount = gameEquipList.Count;

        gameObject.transform.localPosition = new Vector3(transform.localPosition.x, 0, 0);
        UIPanel pp = gameObject.GetComponent<UIPanel>();
        Vector4 temp = pp.clipRange;
        // This list resets the clip centre to 0, and its rows move in steps of 952 units rather
        // than 938 as in the chip lists.
        temp.y = 0;
        pp.clipRange = temp;

        for (int i = 0; i < equips.Count; i++)
        {
            //保存起来
            list[i] = equips[i];
            equips[i].index = equips[i].baseIndex;
            if (i <= tempCount - 1)
            {//如果是当前本来循环列表里的
                //那么要刷新ID
                equips[i].equipmentId = gameEquipList[i].id;
                equips[i].Init();
                equips[i].gameObject.SetActive(true);
            }
            else
            {
                equips[i].gameObject.SetActive(false);
            }
        }


        table.repositionNow = true;
        table.sorted = false;

        chooseList = new List<string>();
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
        GameObject first = list[0].gameObject;
        GameObject last = list[6].gameObject;

        //顶部
        float len = first.transform.position.y - triggerObj.transform.position.y;
        //底部
        float len2 = last.transform.position.y - triggerObj.transform.position.y;

        //总体y坐标的相对位置
        float finalLen = len + len2;


        //更新的比较大
        if (finalLen < -150)
        {
            // The bottom row goes to the top with the entry before the old top. If the rows show
            // 14..20, the moved row gets entry 13.
            if (!Topest())
            {
                list[6].gameObject.transform.localPosition += new Vector3(0, 952, 0);
                GameUI_Ctrl_Equipment re = list[6];
                list.RemoveAt(6);
                list.Insert(0, re);

                re.index -= 7;


                //换动态表
                re.equipmentId = gameEquipList[re.index].id;
                re.Init();
                CheckState(re);
            }
        }


        //更新的比较小
        if (finalLen > 150)
        {
            if (!Butest())
            {

                GameUI_Ctrl_Equipment re = list[0];

                

                // This guards the downward move. With 17 entries and the top row on entry 10, 10 +
                // 7 = 17 is past the end, so the method returns and no row moves.
                if (re.index + 7 >= gameEquipList.Count)
                {
                    return;
                }

                list[0].gameObject.transform.localPosition -= new Vector3(0, 952, 0);
                list.RemoveAt(0);
                list.Add(re);

                re.index += 7;


                //换动态表
                re.equipmentId = gameEquipList[re.index].id;
                re.Init();
                CheckState(re);
            }
        }


    }

    public bool Topest()
    {
        if (list[0].index == 0)
            return true;
        return false;
    }

    public bool Butest()
    {
        //count - 1是index最大值
        if (list[6].index >= gameEquipList.Count - 1)
            return true;
        return false;
    }

    public void Over()
    {
        openOver = true;
    }


    public void ClickEquipmentCtrl(GameObject obj)
    {
        GameUI_Ctrl_Equipment tempEquip = obj.GetComponent<GameUI_Ctrl_Equipment>();

        // A chosen id is unmarked and removed; an unchosen one is marked and appended.
        if (ContainId(tempEquip.equipmentId))
        {
            tempEquip.RemoveTag();
            chooseList.Remove(tempEquip.equipmentId);
        }
        else
        {

            tempEquip.AddTag();
            chooseList.Add(tempEquip.equipmentId);
        }


    }


    public void CheckState(GameUI_Ctrl_Equipment equipment)
    {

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
    /// A linear scan that needs chooseList to exist, which Init ensures by creating it.
    /// </summary>
    public bool ContainId(string id)
    {
        for (int i = 0; i < chooseList.Count; i++)
        {
            if (chooseList[i].Equals(id))
                return true;
        }

        return false;
    }

}
