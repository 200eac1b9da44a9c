/*
 * Shows guild applicants by reusing a fixed set of seven rows. unioncheck keeps the rows in pool
 * order and list keeps them in display order from top to bottom. With seven or more applicants,
 * Update calls CheckPos each frame; when the rows drift past a trigger object, the end row is
 * moved to the other end and bound to the applicant seven places away.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUI_Ctrl_UnionCheckManager : MonoBehaviour
{

    public List<GameUI_Ctrl_UnionCheck> unioncheck;
    /// <summary>
    /// Display order of the same row objects, top to bottom; CheckPos reads list[0] and list[6] and
    /// reorders the entries.
    /// </summary>
    public List<GameUI_Ctrl_UnionCheck> list;
    public GameObject triggerObj;
    /// <summary>
    /// True only when there are at least seven applicants, which is when rows need to be recycled.
    /// </summary>
    public bool needChange;
    public bool openOver = false;
    public List<ServerGuildApplierCtrl> Applierlist;

    public UITable table;
    public UILabel emptyTag;

    public void Clear()
    {
        for (int i = 0; i < unioncheck.Count; i++)
        {
            unioncheck[i].Clear();
            unioncheck[i] = null;

        }
        unioncheck.Clear();
        for (int j = 0; j < list.Count; j++)
        {
            list[j].Clear();
            list[j] = null;
        }
        list.Clear();
        this.emptyTag = null;
    }
    public void Init()
    {
        // Applierlist is the sorted applicant list; each row's index points into it.
        this.Applierlist = ServerGuild.Instance.GetSortGuildApplierList();

        if (Applierlist.Count == 0)
        {
            this.emptyTag.gameObject.SetActive(true);
        }
        else
        {

            this.emptyTag.gameObject.SetActive(false);
        }
        if (this.Applierlist.Count >= 7)
        {
            this.needChange = true;
        }
        else
        {
            this.needChange = false;
        }
        int appliercount = Applierlist.Count;
        // Resets the panel position and the clip offset to y = 0 so the scroll starts at the top
        // again.
        this.gameObject.transform.localPosition = new Vector3(this.transform.localPosition.x, 0, 0);
        Vector4 pan = this.gameObject.GetComponent<UIPanel>().clipRange;

        pan.y = 0;
        this.gameObject.GetComponent<UIPanel>().clipRange = pan;
        for (int i = 0; i < unioncheck.Count; i++)
        {
            // Assigning by index needs list to already hold at least as many entries as
            // unioncheck.
            list[i] = unioncheck[i];
            unioncheck[i].index = unioncheck[i].baseIndex;
            // Rows past the applicant count are hidden. With three applicants, rows 0 to 2 are
            // filled and rows 3 to 6 are turned off.
            if (i <= appliercount - 1)
            {
                unioncheck[i].PlayerID = this.Applierlist[i].applierID;
                unioncheck[i].Init();
                unioncheck[i].gameObject.SetActive(true);
            }
            else
            {

                unioncheck[i].gameObject.SetActive(false);
            }

        }
        // Asks the table to lay the rows out again, without sorting, now that they have been
        // rebound.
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
        GameObject top = list[0].gameObject;
        GameObject butt = list[6].gameObject;
        float deltaY1 = top.transform.position.y - triggerObj.transform.position.y;
        float deltaY2 = butt.transform.position.y - triggerObj.transform.position.y;
        // Adds the offsets of the top and bottom rows from the trigger object, so one number shows
        // which way the block has drifted.
        float deltaY = deltaY1 + deltaY2;
        if (deltaY < -150f)
        {

            // The block has drifted below the trigger, so the bottom row moves 756 units up to sit
            // above the top row, unless the top row already shows applicant 0.
            if (!Topest())
            {

                this.list[6].gameObject.transform.localPosition += new Vector3(0, 756, 0);
                GameUI_Ctrl_UnionCheck obj = this.list[6];

                this.list.RemoveAt(6);
                this.list.Insert(0, obj);

                // With rows showing applicants 7 to 13, the bottom row (13) moves to the top and
                // is bound to applicant 6.
                obj.index = obj.index - 7;
                obj.PlayerID = this.Applierlist[obj.index].applierID;
                obj.Init();
            }
        }
        else if (deltaY > 150f)
        {

            if (!Butest())
            {

                GameUI_Ctrl_UnionCheck obj = this.list[0];
                // A row is moved to the bottom only if applicant index + 7 exists. With 10
                // applicants, the top row at 0 becomes the bottom row showing applicant 7, while a
                // top row at 3 would stay put because 10 does not exist.
                if ((obj.index + 7) >= this.Applierlist.Count)
                {
                    return;
                }
                this.list[0].gameObject.transform.localPosition -= new Vector3(0, 756, 0);
                this.list.RemoveAt(0);
                this.list.Add(obj);

                obj.index = obj.index + 7;
                obj.PlayerID = this.Applierlist[obj.index].applierID;
                obj.Init();
            }

           
        }
    }


    /// <summary>
    /// True when the top row already shows the first applicant, so nothing is above it.
    /// </summary>
    public bool Topest()
    {
        int index = list[0].index;
        if (index == 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True when the bottom row shows the last applicant or beyond.
    /// </summary>
    public bool Butest()
    {
        int index = list[6].index;
        if (index >= this.Applierlist.Count-1  )
        {
            return true;
        }
        return false;
    }

    public void Over()
    {
        this.openOver = true;
    }
}
