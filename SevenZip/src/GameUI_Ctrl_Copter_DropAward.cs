/*
 * Shows pending tower drop rewards one list at a time, checking random, top and then record drops.
 * Each time the object is enabled, InitDropsPanel picks the first non-empty list on
 * ServerCopter.Instance.tower. It remembers that list's kind in dropType and activates one item
 * slot per drop. GetReward grants that list, clears it and calls InitDropsPanel again, so the next
 * non-empty list takes over.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUI_Ctrl_Copter_DropAward : MonoBehaviour
{
    /// <summary>
    /// Tells GetReward which list is on screen; it stays None until a non-empty list is found.
    /// </summary>
    private DropType dropType;
    public List<GameObject> itemObjs;
    public List<UILabel> nameLabels;
    public List<UITexture> iconTexs;

    public GameUI_GameCopter gameCopter;

	// Use this for initialization
	void Start () {
		
	}

    void OnEnable()
    {
        InitDropsPanel();
    }

    public  void InitDropsPanel()
    {
        // When all three lists are null or empty, dropType and the slots keep their previous
        // state.
        if(ServerCopter.Instance.tower.randomDrop!=null&&ServerCopter.Instance.tower.randomDrop.Count>0)
        {
            dropType = DropType.RandomDrop;
            InitDropsData(ServerCopter.Instance.tower.randomDrop);
        }
        else if(ServerCopter.Instance.tower.topDrop!=null&&ServerCopter.Instance.tower.topDrop.Count>0)
        {
            dropType = DropType.TopDrop;
            InitDropsData(ServerCopter.Instance.tower.topDrop);
        }
        else if(ServerCopter.Instance.tower.recordDrop!=null&&ServerCopter.Instance.tower.recordDrop.Count>0)
        {
            dropType = DropType.RecordDrop;
            InitDropsData(ServerCopter.Instance.tower.recordDrop);
        }
    }

    private void InitDropsData(List<DropCtrl> drops)
    {
        // Slot i is active only when there are more than i drops; 2 drops over 4 slots shows slots
        // 0 and 1.
        if(drops.Count>0)
        {
            for (int i = 0; i < itemObjs.Count; i++)
            {
                if(drops.Count>i)
                {
                    itemObjs[i].SetActive(true);
                }
                else
                {
                    itemObjs[i].SetActive(false);
                }
            }
        }
    }

    public void GetReward()
    {
        List<DropCtrl> drops = null;
        switch(dropType)
        {
            case DropType.RandomDrop:
                drops = ServerCopter.Instance.tower.randomDrop;
                break;
            case DropType.TopDrop:
                drops = ServerCopter.Instance.tower.topDrop;
                break;
            case DropType.RecordDrop:
                drops = ServerCopter.Instance.tower.recordDrop;
                break;
        }

        // Only a non-empty list is granted; the list object itself is cleared, which empties the
        // tower's stored list.
        if (drops != null && drops.Count > 0)
        {
            List<GameDropCtrl> gameDrops = ServerDrops.Instance.CheckDrop(drops);
            GameDrop.Instance.CheckDrop(gameDrops);
            drops.Clear();
        }
        InitDropsPanel();
    }

    /// <summary>
    /// Within this class, DropType refers to this nested enum.
    /// </summary>
    enum DropType
    {
        None=0,
        RandomDrop=1,
        TopDrop=2,
        RecordDrop=3,
    }
}
