/*
 * Lays out the draggable pet slots of the team-change view and works out where a dropped slot
 * lands. Init sets up each slot. CheckPosition picks the nearest unlocked slot for a release, and
 * ChangeTeamPosition either snaps the slot home or hands the swap to GameTeam.Instance.
 * ChangeteamPositionCallBack then puts both slot roots back at their home positions and trades
 * their pet models, so the slots stay in place and only the models change parents.
 */
using UnityEngine;

public class GameUI_Ctrl_TeamChangeManager : MonoBehaviour
{
    public GameUI_Ctrl_TeamChangePet[] pets;
    public GameUI_Ctrl_TeamPet nowChoose;

    public void Init()
    {
        for (int i = 0; i < pets.Length; i++)
        {
            pets[i].Init();
        }
    }

    /// <summary>
    /// Clear nulls every pets entry, so Init or CheckPosition called after it throws on the null
    /// slots; it has to be the last call.
    /// </summary>
    public void Clear()
    {
        for (int i = 0; i < pets.Length; i++)
        {
            pets[i].Clear();
            pets[i] = null;
        }
        if(nowChoose!=null)
        {
            nowChoose.Clear();
            nowChoose = null;
        }
    }

    /// <summary>
    /// Snaps a released slot to the nearest unlocked slot by 2D distance from its local position to
    /// each slot's startPosition. The dragged slot counts too, so a drop near home ends in no swap.
    /// The 100000 start lets any unlocked slot win.
    /// </summary>
    public void CheckPosition(int index)
    {
        GameUI_Ctrl_TeamChangePet draggedPet = pets[index];
        Vector3 pos = draggedPet.gameObject.transform.localPosition;
        Vector2 dragPoint = new Vector2(pos.x, pos.y);
        float dis = 100000;
        // Starting at index means that if every slot is locked, the dragged slot goes back home.
        // Example: a drop at (10,5) with slots at (0,0) and (100,0) gives distances of about 11.2
        // and 90.1, so slot 0 wins.
        int togetIndex=index;
        for (int i = 0; i < pets.Length; i++)
        {
            Vector3 p = pets[i].startPosition;
            Vector2 slotPoint = new Vector2(p.x, p.y);
            float changeDis = Vector2.Distance(dragPoint,slotPoint);
            if (changeDis < dis&&!pets[i].beLock)
            {
                dis = changeDis;
                togetIndex = i;
            }
        }
        ChangeTeamPosition(index, togetIndex);
    }

    public void ChangeTeamPosition(int index1,int index2)
    {
        // When both indices are the same, no team data changes and the slot just snaps back.
        if (index1 == index2)
        {
            pets[index1].gameObject.transform.localPosition = pets[index1].startPosition;
        }
        else
        {
            // When the indices differ, both slots stay where they are until
            // ChangeteamPositionCallBack puts them back at startPosition.
            GameTeam.Instance.ChangeTeamPosition(index1, index2);
        }
    }

    public void ChangeteamPositionCallBack(int index1, int index2)
    {
        
        pets[index1].gameObject.transform.localPosition = pets[index1].startPosition;
        pets[index2].gameObject.transform.localPosition = pets[index2].startPosition;
        GameObject model1 = pets[index1].petModel;
        GameObject model2 = pets[index2].petModel;
        pets[index1].gameObject.transform.localPosition = pets[index1].startPosition;
        pets[index2].gameObject.transform.localPosition = pets[index2].startPosition;
        // Each model is reparented to the other slot at its origin. The petModel references are
        // swapped even when one is null, so an empty slot's null moves across too.
        if (model1 != null)
        {
            model1.transform.parent = pets[index2].gameObject.transform;
            model1.transform.localPosition = Vector3.zero;
        }
        if (model2 != null)
        {
            model2.transform.parent = pets[index1].gameObject.transform;
            model2.transform.localPosition = Vector3.zero;
        }
        pets[index1].petModel = model2;
        pets[index2].petModel = model1;
    }


}
