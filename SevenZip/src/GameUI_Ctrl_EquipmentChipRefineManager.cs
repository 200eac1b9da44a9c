/*
 * Uses the same seven-row recycling list as the chip manager, but lists refine chips and shares
 * its selection with GameUI_GameEquipmentChoose_Refine. Awake runs Init, so the list fills as soon
 * as the object wakes. Selected ids live only in that window's tempChooseChipList, and rows keep
 * just a visual mark. Whenever a row is bound to a new id, by Init or by CheckPos, CheckState
 * reads the list again and sets or clears the mark. ClickChip adds or removes an id in that list
 * and then refreshes the window's counter.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUI_Ctrl_EquipmentChipRefineManager : MonoBehaviour
{

    public List<GameUI_Ctrl_EquipmentChipItemRefine> equips;
    public List<GameUI_Ctrl_EquipmentChipItemRefine> list;
    public GameObject triggerObj;

    public bool needChange;
    public bool openOver;

    public EquipmentPositionType equipType;

    public List<GameEquipmentChipCtrl> gameEquipList;
    //每次开始的时候加载装备数据

    //因为只有 7 个 所以要控制坐标

    public UITable table;

    public UILabel emptyTag;

    public void Awake() {
        Init();
    }

	public void Init()
	{
        gameEquipList = GameEquipment.Instance.GetEquipmentChip_Refine();

        Debug.Log(gameEquipList.Count);
        if (gameEquipList.Count == 0)
        {
            emptyTag.enabled = true;
        }
        else
        {
            emptyTag.enabled = false;
        }

        // Seven or more entries turn on the per-frame recycling, which reads rows 0 and 6.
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
        // The clip centre is written through a copy because clipRange is a Vector4 struct.
        // Together with the panel position reset, this undoes any earlier scroll.
        temp.y = -11;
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
                // This must run after Init, because Init always clears the mark.
                CheckState(equips[i]);
            }
            else
            {
                equips[i].gameObject.SetActive(false);
            }
        }


        table.repositionNow = true;
        table.sorted = false;
	}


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


    void Update()
    {
        if (needChange)
        {
            CheckPos();
        }
    }

    /// <summary>
    /// Both end rows are measured in world space against triggerObj. The sum of their offsets gives
    /// the block's drift, and a margin of 150 either way decides which end gets recycled.
    /// </summary>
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
            if (!Topest())
            {
                list[6].gameObject.transform.localPosition += new Vector3(0, 938, 0);
                GameUI_Ctrl_EquipmentChipItemRefine re = list[6];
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
            // Moves the top row down 938 units to the bottom and gives it the entry after the old
            // bottom. If the rows show 0..6, the moved row takes entry 7. Butest stops this when
            // the bottom row already shows the last entry.
            if (!Butest())
            {
                list[0].gameObject.transform.localPosition -= new Vector3(0, 938, 0);
                GameUI_Ctrl_EquipmentChipItemRefine re = list[0];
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
        if (list[6].index == gameEquipList.Count - 1)
            return true;
        return false;
    }

    public void Over()
    {
        openOver = true;
    }


    public void ClickChip(GameObject obj)
    {
        GameUI_Ctrl_EquipmentChipItemRefine tempEquip = obj.GetComponent<GameUI_Ctrl_EquipmentChipItemRefine>();

        // Clicking a selected row deselects it. Otherwise the id is added only while IfCanAddItem
        // allows it; if not, a message box with the LANG_382 text opens and the selection stays as
        // it was.
        if (ContainId(tempEquip.equipmentId))
        {
            tempEquip.RemoveTag();
            GameUI_GameEquipmentChoose_Refine.instance.tempChooseChipList.Remove(tempEquip.equipmentId);
        }
        else
        {
            if (GameUI_GameEquipmentChoose_Refine.instance.IfCanAddItem())
            {
                tempEquip.AddTag();
                GameUI_GameEquipmentChoose_Refine.instance.tempChooseChipList.Add(tempEquip.equipmentId);
            }
            else
            {
                GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_382));
                GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            }
        }
        // The counter refreshes after every click, including a refused one.
        GameUI_GameEquipmentChoose_Refine.instance.ShowNum();

    }


    public void CheckState(GameUI_Ctrl_EquipmentChipItemRefine equipment)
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
    /// A linear scan using string Equals, so it returns false for an empty list. List Remove in
    /// ClickChip takes out only the first match.
    /// </summary>
    public bool ContainId(string id)
    {
        for (int i = 0; i < GameUI_GameEquipmentChoose_Refine.instance.tempChooseChipList.Count; i++)
        {
            if (GameUI_GameEquipmentChoose_Refine.instance.tempChooseChipList[i].Equals(id))
                return true;
        }

        return false;
    }

}
