/*
 * The crystal bag screen lists the player's crystals of one attribute type using a fixed pool of
 * rows that are recycled while scrolling. InitGameData gets the sorted list from GameCrystal for
 * CrystalType, resets the scroll, binds the first rows to the first crystals and hides the rest.
 * SelectStone changes the type and rebuilds. With seven or more crystals, Update calls CheckPos
 * each frame; it moves the top or bottom row to the other end and rebinds it to the crystal seven
 * places away. ClickSelect sends the chosen crystal id to the inlay screen and closes.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUI_Ctrl_PreciousStone_Bag : GameUI  
{

    public static GameUI_Ctrl_PreciousStone_Bag Ins;
    public GameObject triggerObj;
    public bool needChange = false;
    public UITable table;
    /// <summary> 背包裡為空大提示 </summary>
    public UILabel emptyTag;
    /// <summary>
    /// The pooled rows in fixed order; list below holds the same rows reordered by screen position.
    /// </summary>
    public List<GameUI_Ctrl_PreciousStoneItem> preciousList = new List<GameUI_Ctrl_PreciousStoneItem>(); 

    public UISprite[] mBtn_Bg;
    
    public GameUI_Ctrl_PreciousStoneItem nowChooseItem;
    /// <summary>
    /// 選擇標誌
    /// </summary>
    public GameObject mBtnSelect;
    /// <summary>
    /// 空選標誌
    /// </summary>
    public GameObject mHideSelect;
    /// <summary>
    /// 移動表格
    /// </summary>
    public List<GameUI_Ctrl_PreciousStoneItem> list = new List<GameUI_Ctrl_PreciousStoneItem>();
    /// <summary>
    /// The rows' index values point into this list, so it must stay as sorted when the rows were
    /// bound.
    /// </summary>
    public List<GameCrystalCtrl> gameCrystalList = new List<GameCrystalCtrl>();
    /// <summary>
    /// Static, so the inlay mode outlives this screen and is read by every row's Init.
    /// </summary>
    public static bool mIsInlay = false;
    public static GameProType[] type= new GameProType[4];

    private GameProType CrystalType = GameProType.ATTACK;
    private string chooseCrystal = string.Empty;
    /// <summary>
    /// -1 means nothing chosen; InitGameData resets it.
    /// </summary>
    private int chooseIndex = -1;


    /// <summary>
    /// Empties both pools and the data list; the rows' own references are cleared through their
    /// Clear.
    /// </summary>
    public void Clear()
    {
        for (int i = 0; i < preciousList.Count; ++i)
        {
            preciousList[i].Clear();
            preciousList[i] = null;
        }
        preciousList.Clear();
        for (int i = 0; i < list.Count; ++i)
        {
            list[i].Clear();
            list[i] = null;
        }
        list.Clear();
        emptyTag = null;
        gameCrystalList.Clear();
    }

    void Awake()
    {
        Ins = this;
        // Init runs before the tab loop; tab 0 is highlighted to match the default CrystalType
        // ATTACK.
        Init();
        for (int i = 0; i < mBtn_Bg.Length; ++i)
        {
            if (i == 0)
            {
                mBtn_Bg[i].gameObject.SetActive(true);
            }
            else
            {
                mBtn_Bg[i].gameObject.SetActive(false);
            }
        }
    }

    public override void Init()
    {       
        InitCallBack();
        InitGameData();
        PlayerUIAnimation();
    }

    public override void InitCallBack()
    {
    }

    public override void UnitCallBack()
    {        
    }

    public void InitGameData()
    {
        gameCrystalList = GameCrystal.Instance.SortCrystal(CrystalType, type);
        // The empty hint shows only when there are no crystals and the screen is not in inlay
        // mode.
        if (gameCrystalList.Count == 0)
        {
            if (!mIsInlay)
            {
                emptyTag.enabled = true;
            } 
            else
            {
                emptyTag.enabled = false;
            }
        }
        else
        {
            emptyTag.enabled = false;
        }
        // Seven is the pool size CheckPos relies on (list[0] to list[6]), so recycling is enabled
        // only when every row has data.
        if (gameCrystalList.Count >= 7)
        {
            needChange = true;
        }
        else
        {
            needChange = false;
        }
        int count = gameCrystalList.Count;
        // Puts the panel and its clip range back at y 0, so the list starts at the top, matching
        // the row indexes reset below.
        this.gameObject.transform.localPosition = new Vector3(transform.localPosition.x, 0);
        Vector4 pos = this.gameObject.GetComponent<UIPanel>().clipRange;
        pos.y = 0;
        this.gameObject.GetComponent<UIPanel>().clipRange = pos;
        for (int i = 0; i < preciousList.Count; ++i)
        {
            // Entries are assigned by index, not added, so list must already hold at least as many
            // entries as preciousList.
            list[i] = preciousList[i];
            preciousList[i].index = preciousList[i].baseIndex;
            // With 3 crystals and 7 rows, rows 0 to 2 are bound and shown and rows 3 to 6 are
            // hidden.
            if (i <= count - 1)
            {
                preciousList[i].Init(gameCrystalList[i],mIsInlay);
                preciousList[i].gameObject.SetActive(true);
            }
            else
            {
                preciousList[i].gameObject.SetActive(false);
            }
        }
        table.repositionNow = true;
        table.sorted = false;
        chooseCrystal = string.Empty;
        chooseIndex = -1;
        if (mIsInlay)
        {
            mBtnSelect.SetActive(true);
            
        }
        else
        {
            mBtnSelect.SetActive(false);
        }
    }

    public void ClickClose()
    {
        CloseUI(GameUIType.NONE);
    }
    public override void CloseUI(GameUIType type)
    {
        base.CloseUI(type);
        Close();
    }
    private void Close()
    {
        Destroy(this.gameObject);
    }

    //選擇不同的水晶種類
    public void SelectStone(GameObject obj)
    {
        // The tab object's name must parse as an int, or int.Parse throws. Values 0 to 8 pick a
        // type; any other value keeps the current type but still rebuilds.
        int index = int.Parse(obj.name);
        for (int i = 0; i < mBtn_Bg.Length; ++i)
        {
            if (i == index)
            {
                mBtn_Bg[i].gameObject.SetActive(true);
            }
            else
            {
                mBtn_Bg[i].gameObject.SetActive(false);
            }
        }
        switch (index)
        {
            case 0:
                CrystalType = GameProType.ATTACK;
                break;
            case 1:
                CrystalType = GameProType.PDEF;
                break;
            case 2:
                CrystalType = GameProType.MDEF;
                break;
            case 3:
                CrystalType = GameProType.PSTRIKE;
                break;
            case 4:
                CrystalType = GameProType.CRITICALLV;
                break;
            case 5:
                CrystalType = GameProType.TENACITYLV;
                break;
            case 6:
                CrystalType = GameProType.BLOCKLV;
                break;
            case 7:
                CrystalType = GameProType.WRECKLV;
                break;
            case 8:
                CrystalType = GameProType.HP;
                break;
            default:
                break;
        }
        // The old highlight is cleared because the rows are rebound; mHideSelect marks that
        // nothing is chosen.
        if (nowChooseItem != null)
        {
            nowChooseItem.SelectTag(false);
        }
        mHideSelect.SetActive(true);
        InitGameData();
    }

    void Update()
    {
        if (needChange)
        {
            CheckPos();
        }
    }
    //檢查移動情況，變更物件順序
    public void CheckPos()
    {
        GameObject topestOne = list[0].gameObject;
        GameObject butestOne = list[6].gameObject;
        // The sum compares how far the top and bottom rows sit from the trigger object. For
        // example, topY 400 and buY -600 give -200, which is below -150 and recycles the bottom
        // row upward.
        float topY = topestOne.transform.position.y - triggerObj.transform.position.y;
        float buY = butestOne.transform.position.y - triggerObj.transform.position.y;
        float sum = topY + buY;
        if (sum < -150)
        {
            if (!Topest())
            {
                // The bottom row jumps up 952 local units and becomes list[0]. Its index drops by
                // 7, so rows showing 7 to 13 then show 6 to 12.
                list[6].gameObject.transform.localPosition += new Vector3(0, 952, 0);
                GameUI_Ctrl_PreciousStoneItem tmp = list[6];
                list.RemoveAt(6);
                list.Insert(0, tmp);
                tmp.index -= 7;
                tmp.Init(gameCrystalList[tmp.index], mIsInlay);
                // The highlight comes back only if this row is the chosen one and shows the chosen
                // crystal again.
                tmp.SelectTag(tmp == nowChooseItem && tmp.index == chooseIndex);
            }
        }
        else if (sum > 150)
        {
            if (!Butest())
            {
                GameUI_Ctrl_PreciousStoneItem tmp = list[0];
                // Stops when no crystal is seven places further. With 10 crystals, a top row at
                // index 3 gives 10 >= 10, so nothing moves.
                if (tmp.index + 7 >= gameCrystalList.Count)
                    return;
                list[0].gameObject.transform.localPosition -= new Vector3(0, 952, 0);
                list.RemoveAt(0);
                list.Add(tmp);
                tmp.index += 7;
                tmp.Init(gameCrystalList[tmp.index], mIsInlay);
                tmp.SelectTag(tmp == nowChooseItem && tmp.index == chooseIndex);
            }
        }
    }
    //檢查是否在頂部
    public bool Topest()
    {
        // True when the first row already shows crystal 0, so there is nothing above it to recycle
        // into.
        if (list[0].index == 0)
        {
            return true;
        }
        return false;
    }
    //檢查是否在底部
    public bool Butest()
    {
        // True when the last row shows the last crystal, so scrolling further down recycles
        // nothing.
        if (list[6].index >= gameCrystalList.Count - 1)
        {
            return true;
        }
        return false;
    }

    //選按任一水晶
    public void ClickTag(GameObject obj)
    {
        if (nowChooseItem != null)
        {
            nowChooseItem.SelectTag(false);
        }
        nowChooseItem = obj.GetComponent<GameUI_Ctrl_PreciousStoneItem>();
        nowChooseItem.SelectTag(true);
        // The data index is saved because the same row may be rebound to another crystal while
        // scrolling.
        chooseIndex = nowChooseItem.index;
        mHideSelect.SetActive(false);
    }
    //鑲嵌水晶
    public void ClickSelect()
    {
        if (nowChooseItem != null)
        {
            //调用选择石头赛入背包石头的方法
            if (chooseIndex >= 0 && nowChooseItem.index != chooseIndex)
            {
                // If the chosen row was recycled to another crystal, rebind it to the chosen one,
                // so mData.id below is the crystal the player picked.
                nowChooseItem.Init(gameCrystalList[chooseIndex], mIsInlay);
            }
            GameUI_Ctrl_PreciousStone_Inlay.Ins.InstalCrystal(nowChooseItem.mData.id);
            ClickClose();
        }
    }
}
