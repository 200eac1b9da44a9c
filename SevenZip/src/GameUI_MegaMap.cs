/*
 * Shows every card id in ClientMegaData as a grid of three per row, reusing a fixed set of
 * list_Card items. With 18 or more ids, Update calls CheckPos each frame. As the list scrolls past
 * a threshold, CheckPos moves a row of three items from one end of the block to the other. Each
 * moved item's index shifts by itemMaxCount to point at its new id, and Topest and Butest stop
 * this at the ends of the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameUI_MegaMap : GameUI
{
    public static GameUI_MegaMap Ins;

    /// <summary>
    /// 卡牌列表
    /// </summary>
    public List<GameUI_MegaMapItem> list_Card;

    /// <summary>
    /// 列表滑动范围
    /// </summary>
    public GameObject triggerObj;

    /// <summary>
    /// 列表裁剪区域组件
    /// </summary>
    public UIPanel itemPanel;

    /// <summary>
    /// 地图根节点
    /// </summary>
    public GameObject mapRoot;

    /// <summary>
    /// 卡牌详细根节点
    /// </summary>
    public GameUI_MegaEvolution detailRoot;

    /// <summary>
    /// 是否需要循环列表
    /// </summary>
    public bool needChange;

    /// <summary>
    /// listItem高度偏移
    /// </summary>
    public float offect;

    /// <summary>
    /// 所有卡牌id
    /// </summary>
    private List<string> list_CardId;

    /// <summary>
    /// itemMaxCount 可显示的item
    /// </summary>
    private int itemMaxCount;

    void OnDestroy()
    {
        // Clearing the static instance keeps GameUI_MegaMap.Ins from pointing at a destroyed
        // screen.
        Ins = null;
        itemPanel = null;
        triggerObj = null;
        mapRoot = null;
        detailRoot = null;
        list_Card.Clear();
    }


    // Use this for initialization
    void Awake()
    {
        Ins = this;

        // offect is one row's height, because items 0 and 3 start the first and second rows of
        // three.
        offect = list_Card[0].gameObject.transform.localPosition.y - list_Card[3].gameObject.transform.localPosition.y;

        Init();
    }


    /// <summary>
    /// 初始化
    /// </summary>
    public override void Init()
    {
        base.Init();
        InitCardData();
    }

    /// <summary>
    /// 初始化卡牌数据
    /// </summary>
    public void InitCardData()
    {
        // ResetListIndex runs before itemMaxCount is set here. On the first call from Awake it is
        // still 0, so only the panel is reset; later calls move the items back to their grid rows.
        ResetListIndex();
        mapRoot.SetActive(true);
        list_CardId = new List<string>();
        // The ids keep the dictionary's enumeration order, and item i shows list_CardId[i].
        foreach (var item in ClientMegaData.Instance.dic)
        {
            list_CardId.Add(item.Key);
        }
        itemMaxCount = list_Card.Count;
        if (list_CardId.Count >= 18)
        {
            needChange = true;
        }
        else
        {
            needChange = false;
        }
        StartCoroutine(SlowInitCardData());
    }

    /// <summary>
    /// Fills one item per frame and hides items past the id count. StartCoroutine accepts this
    /// generic iterator because it is also an IEnumerator.
    /// </summary>
    IEnumerator<int> SlowInitCardData()
    {
        int count = list_CardId.Count;

        for (int i = 0; i < list_Card.Count; i++)
        {
            if (i <= count - 1)
            {
                list_Card[i].InitCardData(list_CardId[i]);
                list_Card[i].gameObject.SetActive(true);
                list_Card[i].index = i;
            }
            else
            {
                list_Card[i].gameObject.SetActive(false);
            }
            yield return 0;
        }
        yield return 0;
    }

    /// <summary>
    /// 重置列表index
    /// </summary>
    void ResetListIndex()
    {
        for (int j = 0; j < itemMaxCount; j++)
        {
            Vector3 position = list_Card[j].transform.localPosition;
            // The row is j / 3 by integer division, so item 4 sits in row 1 at y = -offect and
            // item 6 in row 2 at y = -2 * offect.
            position.y = offect * (j / 3) * -1;
            list_Card[j].transform.localPosition = position;
        }

        // The panel and its clip offset go back to the top. A running SpringPanel is stopped so it
        // does not pull the list away from this reset.
        itemPanel.transform.localPosition = new Vector3(0f, 0f, -5f);
        Vector4 newVect = itemPanel.clipRange;
        newVect.y = 0f;
        itemPanel.clipRange = newVect;

        SpringPanel spanel = itemPanel.GetComponent<SpringPanel>();
        if (spanel != null)
        {
            spanel.enabled = false;
        }
    }

    void Update()
    {
        if (needChange)
        {
            CheckPos();
        }
    }

    void CheckPos()
    {
        GameObject topTrigger = list_Card[0].gameObject;
        GameObject buTrigger = list_Card[itemMaxCount - 1].gameObject;

        // topUp + buDown is twice the offset of the block's middle from triggerObj. Past -186 or
        // 186, that middle is more than 93 units below or above it.
        float topUp = topTrigger.transform.position.y - triggerObj.transform.position.y;
        float buDown = buTrigger.transform.position.y - triggerObj.transform.position.y;

        float newTest = topUp + buDown;

        if (newTest < -186f)
        {
            if (!Topest())
            {

                // Three times over, the current last item moves up six row heights, goes to the
                // front of list_Card and takes the id itemMaxCount positions earlier. With 18
                // items, index 20 becomes 2.
                for (int j = 0; j < 3; j++)
                {

                    int topindex = itemMaxCount - 1;
                    list_Card[topindex].gameObject.transform.localPosition += new Vector3(0f, offect * 6, 0f);

                    GameUI_MegaMapItem temp = list_Card[topindex];
                    list_Card.RemoveAt(topindex);
                    list_Card.Insert(0, temp);
                    temp.index -= itemMaxCount;
                    temp.InitCardData(list_CardId[temp.index]);
                    if (!temp.gameObject.activeSelf)
                    {
                        temp.gameObject.SetActive(true);
                    }
                }
            }
        }
        else if (newTest > 186f)
        {
            if (!Butest())
            {
                // This mirrors the upper case. The first item moves down six row heights to the
                // end and takes the id itemMaxCount positions later. It is hidden when that index
                // is past the last id.
                for (int j = 0; j < 3; j++)
                {
                    list_Card[0].gameObject.transform.localPosition -= new Vector3(0f, offect * 6, 0f);

                    GameUI_MegaMapItem temp = list_Card[0];
                    list_Card.RemoveAt(0);
                    list_Card.Add(temp);
                    temp.index += itemMaxCount;
                    if (temp.index <= list_CardId.Count - 1)
                    {
                        temp.InitCardData(list_CardId[temp.index]);
                        if (!temp.gameObject.activeSelf)
                        {
                            temp.gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        temp.gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// True when the first item already shows id 0, so nothing lies above it.
    /// </summary>
    bool Topest()
    {
        if (list_Card[0].index == 0)
        {
            return true;

        }
        return false;
    }

    bool Butest()
    {
        // True when the last item's index reaches or passes the last id, so nothing lies below it.
        if (list_Card[itemMaxCount - 1].index >= list_CardId.Count - 1)
        {
            return true;
        }
        return false;
    }



    public void OpenCardDetail(string id)
    {
        // The map stays hidden while the detail view is open, and CloseCardDetail restores it.
        mapRoot.SetActive(false);
        detailRoot.gameObject.SetActive(true);

        detailRoot.Init(id);
    }

    public void CloseCardDetail()
    {
        mapRoot.SetActive(true);
        detailRoot.gameObject.SetActive(false);

    }
}
