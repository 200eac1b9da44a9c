/*
 * Shows a long data list inside a clipped NGUI panel using a fixed pool of item objects that are
 * moved and rebound as the list scrolls. Awake reads the pool size, takes the first item's
 * position as the grid origin, reads the scroll axis from the draggable panel's scale, and works
 * out how many items fit on one screen. InitData stores the data and starts the InitNew coroutine,
 * which binds pool items to data indices according to the requested CameraState. A drag calls
 * SetDirection, which switches the state to Anywhere. Each later DoUpdate call then runs Compare,
 * which moves items between the two ends of itemObjs and rebinds them. In every other state,
 * LateUpdate pins the panel to a stored offset each frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DynamicListManagerBase : MonoBehaviour {


    /// <summary>
    /// Top, Bottom and Appoint make LateUpdate hold the panel at a computed place. Anywhere, set by
    /// a drag, leaves the panel free and lets DoUpdate recycle items.
    /// </summary>
    public enum CameraState
    {
        Top,
        Bottom,
        Anywhere,
        Appoint,
    }

    private enum MoveDirection
    {
        Up,
        Down,
        Left,
        Right,
    }



    public enum OperateDirection
    {
        Vertical,
        Horizontal
    }
    /// <summary>
    /// The order of the pool matters: index 0 holds the lowest bound data index and the last entry
    /// holds the highest. Compare rotates items between the two ends to keep this order.
    /// </summary>
    public List<DynamicListItemBase> itemObjs;
    public CameraState cameraState; 
    /// <summary>
    /// One past the highest data index bound to a pool item. For example, after a Top init of 10
    /// items over 50 entries it is 10, and after a Bottom init it equals the data count.
    /// </summary>
    public int curItemIndex;



    /// <summary>
    /// Chosen in Awake from the draggable panel's scale. If neither scale branch matches, the
    /// enum's default of Vertical stays in effect.
    /// </summary>
    private OperateDirection operateDirection;
    private MoveDirection direction;
    private int totalItemCounts;
    private Transform tr;
    private List<object> datas;
    public int itemHeight;
    public int itemWidth;
    /// <summary>
    /// Grid origin, copied in Awake from the first pool item's local position. SetOneItem places
    /// every item relative to it, so itemObjs must hold at least one item before Awake runs.
    /// </summary>
    private float xFrom;
    private float yFrom;
    /// <summary>
    /// Target panel offset and clip centre, computed by MoveToBottom or MoveToAppoint and reapplied
    /// in each LateUpdate while the state is Bottom or Appoint.
    /// </summary>
    private float xTrLocalPos;
    private float yTrLocalPos;
    private float xTrClipArrange;
    private float yTrClipArrange;


    public int verticleItemCount;//垂直方向item个数
    public int horizontalItemCount;//水平方向item个数
    /// <summary>
    /// How many rows or columns the panel must scroll past before Compare starts recycling. Awake
    /// recomputes it and never lets it fall below 1.
    /// </summary>
    private int crossCountToCompare=2;
    /// <summary>
    /// Number of items visible at once: the cross-axis count times the number of item lengths that
    /// fit in the clip size, truncated.
    /// </summary>
    private int oneScreenItemsCount;
    private int appointIndex;

    UIPanel uiPanel;

    public virtual void Awake()
    {
        totalItemCounts = itemObjs.Count;
        tr = transform;
        xFrom = itemObjs[0].transform.localPosition.x;
        yFrom = itemObjs[0].transform.localPosition.y;
        UIDraggablePanel draggablePanel = GetComponent<UIDraggablePanel>();
        // The axis comes from the drag scale: x above 0 with y equal to 0 means horizontal, and x
        // equal to 0 with y above 0 means vertical.
        if (draggablePanel.scale.x > 0 && draggablePanel.scale.y == 0)
        {
            operateDirection = OperateDirection.Horizontal;
        }
        else if (draggablePanel.scale.x == 0 && draggablePanel.scale.y > 0)
        {
            operateDirection = OperateDirection.Vertical;
        }
        uiPanel = GetComponent<UIPanel>();
        float clipX =uiPanel.clipRange.z;
        float clipY = uiPanel.clipRange.w;
        switch (operateDirection)
        {
            case OperateDirection.Horizontal:
                // Example: 2 items per column, clip width 600 and itemWidth 100 give 2 * 600 / 100
                // = 12 items per screen.
                oneScreenItemsCount = (int)(verticleItemCount * clipX / itemWidth);
                //修改crossCountToCompare
                if (clipX / itemWidth <= 2 && clipX / itemWidth * verticleItemCount >= totalItemCounts / 2)
                {
                    // A screen at most two items long that already shows half the pool or more
                    // recycles after a single column.
                    crossCountToCompare = 1;
                }
                else
                {
                    // Otherwise the threshold is half a screen of columns. With 12 items per
                    // screen and 2 per column it is 12 / 4 = 3, and a result of 0 is raised to 1.
                    crossCountToCompare = oneScreenItemsCount / (verticleItemCount * 2);
                    crossCountToCompare = crossCountToCompare > 0 ? crossCountToCompare : 1;
                }
            
                break;
            case OperateDirection.Vertical:
              
               // Mirrors the horizontal case, using horizontalItemCount items per row and the clip
               // height.
               oneScreenItemsCount = (int)(horizontalItemCount * clipY / itemHeight);
               //修改crossCountToCompare
               if (clipY / itemHeight <= 2 && clipY / itemHeight * horizontalItemCount >= totalItemCounts / 2)
               {
                   crossCountToCompare = 1;
               }
               else
               {
                   crossCountToCompare = oneScreenItemsCount / (horizontalItemCount * 2);
                   crossCountToCompare = crossCountToCompare > 0 ? crossCountToCompare : 1;
               }

                break;
        }


    }

    void Start()
    {

    }
    /// <summary>
    /// Binds pool items to data one at a time and yields after items 0, 5, 10 and so on, spreading
    /// the work over several frames. Pool items with no data entry at their position are
    /// deactivated. In Appoint, an item whose fromIndex + i runs past the data is left unchanged.
    /// </summary>
    IEnumerator InitNew()
    {
     
        for (int i = 0; i < itemObjs.Count; i++)
        {
            
            DynamicListItemBase item = itemObjs[i];
          
            if (i < datas.Count)
            {
                switch (cameraState)
                {
                    case CameraState.Top:

                        SetOneItem(item, datas[i], i);
                        this.curItemIndex = i + 1;
                        
                        break;
                    case CameraState.Bottom:
                        // Bottom binds the last itemObjs.Count data entries: 50 entries and 10
                        // items bind indices 40 to 49. With fewer entries than items it binds from
                        // index 0.
                        int index = datas.Count - itemObjs.Count + i;
                        if (datas.Count < itemObjs.Count)
                        {
                            index = i;
                        }
                        SetOneItem(item, datas[index], index);
                        this.curItemIndex = datas.Count;
                        MoveToBottom();

                        break;
                    case CameraState.Appoint:
                        int fromIndex = 0;
                        // Picks the first data index to bind. It is 0 when the target lies within
                        // the first screen, and the last pool-sized block when the target is
                        // within half a pool of the end. Otherwise the target ends a screen-sized
                        // run: appointIndex 30 with 12 per screen starts at 30 - 11 = 19.
                        if (appointIndex <= oneScreenItemsCount)//当指定index在默认显示的几行里面
                        {
                            fromIndex = 0;
                        }
                        else if (appointIndex <= datas.Count && appointIndex > datas.Count - itemObjs.Count / 2)//当置底
                        {
                            fromIndex = Mathf.Max(0, datas.Count - itemObjs.Count);
                        }
                        else//当在中间的时候
                        {
                            fromIndex = appointIndex - (oneScreenItemsCount - 1);
                        }


                   
                        if (fromIndex + i < datas.Count)
                        {
                            SetOneItem(item, datas[fromIndex + i], fromIndex + i);
                            this.curItemIndex = fromIndex + i + 1;
                            MoveToAppoint();
                        }
                        break;
                }
    

            }
            else
            {
                item.gameObject.SetActive(false);
            }
            if (i % 5 == 0)
            {
                yield return 1;
            }
        }

        yield return 1;
    }
    
    /// <summary>
    /// Both overloads only store the list reference, the target index and the state, then start
    /// InitNew. The list is shared rather than copied, so the caller's later changes to it show
    /// through.
    /// </summary>
    public void InitData(ref List<object> datas, CameraState cameraState,int appointIndex)
    {
        this.datas = datas;
        this.appointIndex=appointIndex;
        this.cameraState = cameraState;
        StartCoroutine(InitNew());
    }

    public void InitData(List<object> datas, CameraState cameraState,int appointIndex)
    {

        this.datas = datas;
        this.appointIndex = appointIndex;
        this.cameraState = cameraState;
        StartCoroutine(InitNew());
      
    }

    /// <summary>
    /// Reapplies the stored offset every frame, so anything that moves the panel during the frame
    /// is overridden unless the state is Anywhere. Top uses the origin and a clip centre of 0,0.
    /// </summary>
    public virtual void LateUpdate()
    {
        switch (cameraState)
        {
            case CameraState.Top:
                transform.localPosition = Vector3.zero;
                uiPanel.clipRange = new Vector4(0f, 0f, uiPanel.clipRange.z, uiPanel.clipRange.w);
                break;
            case CameraState.Bottom:
                transform.localPosition = new Vector3(xTrLocalPos, yTrLocalPos, transform.localPosition.z);
                uiPanel.clipRange = new Vector4(xTrClipArrange, yTrClipArrange, uiPanel.clipRange.z, uiPanel.clipRange.w);
                break;
            case CameraState.Appoint:
                tr.localPosition = new Vector3(xTrLocalPos, yTrLocalPos, tr.localPosition.z);
                uiPanel.clipRange = new Vector4(xTrClipArrange, yTrClipArrange, uiPanel.clipRange.z, uiPanel.clipRange.w);
                break;
        }
    }

    /// <summary>
    /// Shifts the panel by the number of lines beyond one screen and sets the clip centre to the
    /// negated shift. It also switches the state to Bottom so that LateUpdate keeps the panel
    /// there.
    /// </summary>
    public void MoveToBottom()
    {
        cameraState = CameraState.Bottom;
        switch (operateDirection)
        {
            case OperateDirection.Horizontal:
                // The column count is the data count divided by the items per column, rounded up.
                // For example, 25 entries in columns of 2 give 13 columns; with 12 per screen that
                // is 13 - 6 = 7, so x becomes -7 * itemWidth. A list that fits on one screen stays
                // at 0.
                int count = datas.Count % verticleItemCount == 0 ? datas.Count / verticleItemCount : datas.Count / verticleItemCount + 1;  //计算水平方向上的匹配的个数

                count = count - oneScreenItemsCount / verticleItemCount;
                if (datas.Count <= oneScreenItemsCount)
                {
                    count = 0;
                }
                xTrLocalPos = -count * itemWidth;
                xTrClipArrange = -xTrLocalPos;

                yTrLocalPos = tr.localPosition.y;
                yTrClipArrange = uiPanel.clipRange.y;

                tr.localPosition = new Vector3(xTrLocalPos, yTrLocalPos, tr.localPosition.z);
                uiPanel.clipRange = new Vector4(xTrClipArrange, yTrClipArrange, uiPanel.clipRange.z, uiPanel.clipRange.w);
                break;
            case OperateDirection.Vertical:
                // Rows are rounded up the same way, and the panel moves up (positive y) by the
                // hidden rows. For example, 25 entries at 3 per row with 12 per screen give 9 - 4
                // = 5 rows, so y becomes 5 * itemHeight.
                int verticalItemCount = datas.Count % horizontalItemCount == 0 ? datas.Count / horizontalItemCount : datas.Count / horizontalItemCount + 1;  //计算垂直方向上的items个数
                int verticalCount = verticalItemCount - oneScreenItemsCount / horizontalItemCount;
                if (datas.Count <= oneScreenItemsCount)
                {
                    verticalCount = 0;
                }
                yTrLocalPos = verticalCount * itemHeight;
                yTrClipArrange = -yTrLocalPos;

                xTrLocalPos = tr.localPosition.x;
                xTrClipArrange = uiPanel.clipRange.x;

                tr.localPosition = new Vector3(tr.localPosition.x, yTrLocalPos, tr.localPosition.z);
                uiPanel.clipRange = new Vector4(uiPanel.clipRange.x, yTrClipArrange, uiPanel.clipRange.z, uiPanel.clipRange.w);
                break;
        }


    }

    /// <summary>
    /// Offsets the panel so that appointIndex is in view, comparing it against one screen's worth
    /// of lines. The near-end case hands over to MoveToBottom, which changes the state to Bottom
    /// and returns early.
    /// </summary>
    public void MoveToAppoint()
    {
        switch (operateDirection)
        {
            case OperateDirection.Horizontal:
                yTrLocalPos = 0;
                yTrClipArrange = 0;

                if (appointIndex <= oneScreenItemsCount / verticleItemCount)//当指定index在默认显示的几行里面
                {
                    xTrLocalPos = 0;
                    xTrClipArrange = 0;
                }
                else if (appointIndex <= datas.Count && appointIndex > datas.Count - oneScreenItemsCount / verticleItemCount)//当置底
                {
                    MoveToBottom();
                    return;
                }
                else//当在中间的时候
                {
                    // Centres on the target. For example, appointIndex 30, 12 per screen and 2 per
                    // column give count 24, which is 12 columns, so x becomes -12 * itemWidth.
                    int count = (appointIndex - oneScreenItemsCount / 2);
                    int xCount = count % verticleItemCount == 0 ? count / verticleItemCount : count / verticleItemCount + 1;

                    xTrLocalPos = -xCount * itemWidth;
                    xTrClipArrange = -xTrLocalPos;
                }

                break;
            case OperateDirection.Vertical:
               
                    xTrLocalPos = tr.localPosition.x;
                    xTrClipArrange = uiPanel.clipRange.x;

                    if (appointIndex <= oneScreenItemsCount / horizontalItemCount)//当指定index在默认显示的几行里面
                    {
                        yTrLocalPos = 0;
                        yTrClipArrange = 0;
                    }
                    else if (appointIndex <= datas.Count && appointIndex > datas.Count - oneScreenItemsCount / horizontalItemCount)//当置底
                    {
                        MoveToBottom();
                        return;
                    }
                    else//当在中间的时候
                    {
                        int count = (appointIndex - oneScreenItemsCount / 2);

                        // Uses truncating division: appointIndex 30, 12 per screen and 3 per row
                        // give 24 / 3 = 8 rows up.
                        yTrLocalPos = count / horizontalItemCount * itemHeight;
                        yTrClipArrange =-yTrLocalPos;
                    }
                break;
        }

        // Writes both axes at once. The vertical branch copied the current x first, so only y
        // changes there.
        tr.localPosition = new Vector3(xTrLocalPos, yTrLocalPos, tr.localPosition.z);
        uiPanel.clipRange = new Vector4(xTrClipArrange, yTrClipArrange, uiPanel.clipRange.z, uiPanel.clipRange.w);
    }





    /// <summary>
    /// A drag makes the list free-scrolling, which stops LateUpdate from pinning it. Only the sign
    /// of the delta on the active axis is kept, and a zero value on that axis counts as Down or
    /// Left.
    /// </summary>
    public void SetDirection(Vector2 delta)
    {
        cameraState = CameraState.Anywhere;
        switch (operateDirection)
        {
            case OperateDirection.Vertical:
                if (delta.y > 0)
                {
                    direction = MoveDirection.Up;
                }
                else
                {
                    direction = MoveDirection.Down;
                }
                break;
            case OperateDirection.Horizontal:
                if (delta.x > 0)
                {
                    direction = MoveDirection.Right;
                }
                else
                {
                    direction = MoveDirection.Left;
                }

                break;
        }
    }

    /// <summary>
    /// Recycles only while free-scrolling and does nothing in the pinned states.
    /// </summary>
    public virtual void DoUpdate()
    {
        if (cameraState == CameraState.Anywhere)
        {
            Compare(direction);
        }
    }
    /// <summary>
    /// Depending on the last drag direction, moves items across the ends of itemObjs so that the
    /// bound data range follows the scroll. Up and Left bind the first item to curItemIndex and
    /// append it. Down and Right take the last item, bind it to a lower index and put it first.
    /// </summary>
    void Compare(MoveDirection dir)
    {

        float yLocalPos = tr.localPosition.y;
        float absXLocalPos = Mathf.Abs(tr.localPosition.x);
        if (dir == MoveDirection.Up)
        {
            #region//==========up================

            // Vertical scrolling raises y. For example, with itemHeight 100, y 550, a threshold of
            // 2 and a pool of 12 at 3 per row, the wanted row count is 5 - 2 + 4 = 7. If
            // curItemIndex is 12 (row 4), 3 rows of 3 items are recycled, stopping early at the
            // end of the data.
            if (yLocalPos > crossCountToCompare * itemHeight)
            {
                int count = (int)yLocalPos / itemHeight;
                count = count - crossCountToCompare;
                int curVerticalItemCount = count + totalItemCounts / horizontalItemCount;
                int curVerticalItemIndex = curItemIndex / horizontalItemCount;

                if (curVerticalItemCount > curVerticalItemIndex && curItemIndex < datas.Count)
                {
                    int addVerticalCount = curVerticalItemCount - curVerticalItemIndex;
                    int addCount = addVerticalCount * horizontalItemCount;
                    for (int i = 0; i < addCount && curItemIndex < datas.Count; i++)
                    {
                        DynamicListItemBase item = itemObjs[0];
                        item.gameObject.SetActive(false);
                        itemObjs.Remove(item);
                        itemObjs.Insert(itemObjs.Count, item);
                        SetOneItem(item, datas[curItemIndex], curItemIndex);

                        curItemIndex = curItemIndex + 1;
                    }
                }
                
            }
            #endregion
        }
        else if (dir == MoveDirection.Down)
        {
            #region//===========down================

            // Items are pulled back only while curItemIndex is at least the pool size. Each step
            // binds curItemIndex - pool size - 1, skips negative indices, and decrements
            // curItemIndex.
            if (yLocalPos <= (datas.Count - totalItemCounts / (2 * horizontalItemCount) - crossCountToCompare) * itemHeight)
            {
                int count = (int)yLocalPos / itemHeight;
                count = count + totalItemCounts / (2 * horizontalItemCount) - crossCountToCompare;
                int curVerticalItemCount = count + totalItemCounts / (2 * horizontalItemCount);
                int curVerticalItemIndex = curItemIndex / horizontalItemCount;
                if (curVerticalItemCount < curVerticalItemIndex && curItemIndex >= totalItemCounts)
                {
                    int addVerticalCount = curVerticalItemIndex - count - totalItemCounts / (2 * horizontalItemCount);
                    int addCount = addVerticalCount * horizontalItemCount;
                    for (int i = 0; i < addCount; i++)
                    {
                        int index = curItemIndex - totalItemCounts - 1;
                        if (index >= 0)
                        {
                            DynamicListItemBase item = itemObjs[itemObjs.Count - 1];
                            item.gameObject.SetActive(false);
                            itemObjs.Remove(item);
                            itemObjs.Insert(0, item);
                            SetOneItem(item, datas[index], index);
                            curItemIndex = curItemIndex - 1;
                        }
                    }
                }

            }
            #endregion
        }
        else if (dir == MoveDirection.Left)
        {
            
                #region//============left================

                // Horizontal scrolling makes x negative, so its absolute value measures the
                // columns passed. The threshold is subtracted only when it is above 1.
                if (absXLocalPos > crossCountToCompare * itemWidth)
                {
                    
                    int count = (int)absXLocalPos / itemWidth;
                    if (crossCountToCompare > 1)
                    {
                        count = count - crossCountToCompare;
                    }
                 
                    int curVerticalItemCount = count + totalItemCounts / verticleItemCount;
                    int curVerticalItemIndex = curItemIndex / verticleItemCount;
                    if (curVerticalItemCount > curVerticalItemIndex && curItemIndex < datas.Count)
                    {
                        // The bound column count is recounted rounding up, so a partly filled last
                        // column counts as bound before the number to add is worked out.
                        curVerticalItemIndex = curItemIndex % verticleItemCount == 0 ? curItemIndex / verticleItemCount : curItemIndex / verticleItemCount + 1;
                        int addVerticalCount = curVerticalItemCount - curVerticalItemIndex;
                        int addCount = addVerticalCount * verticleItemCount;


                        for (int i = 0; i < addCount && curItemIndex < datas.Count; i++)
                        {
                            DynamicListItemBase item = itemObjs[0];
                            item.gameObject.SetActive(false);
                            itemObjs.Remove(item);
                            itemObjs.Insert(itemObjs.Count, item);
                            SetOneItem(item, datas[curItemIndex], curItemIndex);

                            curItemIndex = curItemIndex + 1;
                        }
                    }
                }

                #endregion
            
        }
        else if (dir == MoveDirection.Right)
        {
            #region//==========right==================

            // Mirror of the Down case for columns, taking items from the end of the pool and
            // binding them to indices below the current range.
            if (absXLocalPos <= (datas.Count - totalItemCounts / 2 - crossCountToCompare) * itemWidth)
            {
                int count = (int)absXLocalPos / itemWidth;
                count = count + totalItemCounts / (2 * verticleItemCount) - crossCountToCompare;
                int curVerticalItemCount = count + totalItemCounts / (2 * verticleItemCount);
                int curVerticalItemIndex = curItemIndex / verticleItemCount;
                if (curVerticalItemCount < curVerticalItemIndex && curItemIndex >= totalItemCounts)
                {
                    curVerticalItemIndex = curItemIndex % verticleItemCount == 0 ? curItemIndex / verticleItemCount : curItemIndex / verticleItemCount + 1;
                    int addVerticalCount = curVerticalItemIndex - count - totalItemCounts / (2 * verticleItemCount);
                    int addCount = addVerticalCount * verticleItemCount;
                    for (int i = 0; i < addCount; i++)
                    {
                        int index = curItemIndex - totalItemCounts - 1;
                        if (index >= 0)
                        {
                            DynamicListItemBase item = itemObjs[itemObjs.Count - 1];
                            item.gameObject.SetActive(false);
                            itemObjs.Remove(item);
                            itemObjs.Insert(0, item);
                            SetOneItem(item, datas[index], index);
                            curItemIndex = curItemIndex - 1;
                        }
                    }
                }

            }
            #endregion

        }
    }

    /// <summary>
    /// Names the object after its data index, activates it and places it on the grid from the
    /// origin; this base version does not read dataCtrl. Vertical fills rows left to right, so with
    /// 3 per row index 7 goes to (xFrom + itemWidth, yFrom - 2 * itemHeight). Horizontal fills
    /// columns top to bottom.
    /// </summary>
    public virtual void SetOneItem(DynamicListItemBase itemObj, object dataCtrl, int index)
    {
        if (itemObj == null)
            return;
        itemObj.gameObject.name = "item" + index;
        itemObj.gameObject.SetActive(true);
        switch (operateDirection)
        {
            case OperateDirection.Vertical:
                int xCount = index % horizontalItemCount;
                int yCount = index / horizontalItemCount;
                itemObj.transform.localPosition = new Vector3(xFrom + xCount * itemWidth, yFrom - yCount * itemHeight, itemObj.transform.localPosition.z);
                break;
            case OperateDirection.Horizontal:
                int xcount = index / verticleItemCount;
                int ycount = index % verticleItemCount;
                itemObj.transform.localPosition = new Vector3(xFrom + xcount * itemWidth, yFrom - ycount * itemHeight, itemObj.transform.localPosition.z);
                break;
        }
    }

    /// <summary>
    /// Neither overload rebinds any item. New data appears only when Compare or a later InitData
    /// binds those indices.
    /// </summary>
    public void UpdateDatas(List<object> objs)
    {
        datas = objs;
    }
    public void UpdateDatas(object obj)
    {
        datas.Add(obj);
    }
}
