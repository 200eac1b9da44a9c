/*
 * Panel for the stone combine activity, which lists reward rows and lets the player claim them.
 * InitUI resets the row counters, adds the panel to the main controller's list, registers two
 * per-frame handlers and the combine result callback, and fills the info text. Each update tick
 * refreshes the countdown and builds at most one new row, so rows appear one per tick. Clicking a
 * row's claim control sends the combine request and records the row, and the result callback shows
 * the gained items and marks that row as taken. Closing unregisters the handlers and destroys the
 * panel through the base class.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class GameUI_Activity_StoneLvUp : GameUIbase
{
    public bool beOpen = false;
    public float ctrlAppearTime = 0.2f;
    List<GameUI_Ctrl_Activity_NewPreciousLvUpItem> mItemList = new List<GameUI_Ctrl_Activity_NewPreciousLvUpItem>();
    /// <summary>
    /// Row n is placed at startPos plus n times offY vertically; for example, row 2 sits at y = 126
    /// - 340 = -214.
    /// </summary>
    public Vector3 startPos = new Vector3(0, 126, 0);
    public float offY = -170f;
    public int nowInitIndex = 0;
    /// <summary>
    /// Index of the row whose claim is waiting for the server result; GetRewardCallBack reads it.
    /// </summary>
    public int NowGetIndex = 0;
    GameUI_Activity_StoneLvUp() { }
    static GameObject mself = null;

    static GameUI_Activity_StoneLvUp ins;
    public static GameUI_Activity_StoneLvUp Ins
    {
        get
        {
            if (ins == null)
            {
                string typeName = "GameUI_Activity_StoneLvUp";
                object v;
                if (MonoManager.Ins.methodctorDic.TryGetValue(typeName, out v))
                {
                    ins = (GameUI_Activity_StoneLvUp)v;
                }
                else
                {
                    ins = new GameUI_Activity_StoneLvUp();
                    MonoManager.Ins.methodctorDic.Add(typeName, ins);
                }
            }
            return ins;
        }
    }

    public UILabel mTime
    {
        get { return uicompent.GetUILabel("Time"); }
    }
    public UILabel mInfo
    {
        get { return uicompent.GetUILabel("Info"); }
    }
    public TweenScale MainBG
    {
        get { return uicompent.GetTweenScale("MainBG"); }
    }

    

    public GameObject uiCtrl
    {
        get { return uicompent.GetTransform("Ctrl").gameObject; }
    }
    public GameObject baseItem
    {
        get { return uicompent.GetTransform("BaseItem0").gameObject; }
    }
	public Transform table
	{
		get { return uicompent.GetTransform("Table"); }
	}
	

	
    public override void InitUI(GameObject obj)
    {
        base.InitUI(obj);
        mself = obj;
        // Counters restart at zero so Update rebuilds the rows from the first entry after
        // reopening.
        nowInitIndex = 0;
        NowGetIndex = 0;
        InitCallBack();
        InitGameData();
        
    }

    public void InitCallBack()
    {
        GameUI_NewMainController.Ins.uiList.Add(this);
        InitCltData.RegisterUpdate(OnCheckTme);
        InitCltData.RegisterUpdate(Update);
        MonoManager.Ins.RegCallBack(GetRewardCallBack, "GameStoneCombineCallBack_Game", false);
    }

    public void UnitCallBack()
    {
        InitCltData.UnRegisterUpdate(OnCheckTme);
        InitCltData.UnRegisterUpdate(Update);
        MonoManager.Ins.CancelCallBack(GetRewardCallBack, "GameStoneCombineCallBack_Game", true);
    }

    public override void CloseUI(GameObject go)
    {
        UnitCallBack();
        Resources.UnloadUnusedAssets();

        if (GameUI_MainManager.uiManager != null)
        {
            GameUI_MainManager.uiManager.mainMenuUIType = GameUIType.NONE;
        }
        Close();
    }

    void Close()
    {
        base.CloseUI(mself);
    }

    void InitGameData()
    {
        mItemList = new List<GameUI_Ctrl_Activity_NewPreciousLvUpItem>();
        mInfo.text = GameNewActivity.Instance.stoneCombineInfo;
        Debug.Log(GameNewActivity.Instance.stoneCombineInfo);
    }

    void OnCheckTme(params System.Object[] aryda)
    {
        CheckTime();
    }

    void CheckTime()
    {
        // Each part is the number followed by its localized unit word, and the parts are joined
        // without spaces.
        TimeSpan tt = GameNewActivity.Instance.stoneCombineLeftTime;
        Debug.Log(tt.ToString());
        string day = tt.Days.ToString() + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_38);
        string hour = tt.Hours.ToString() + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_39);
        string min = tt.Minutes.ToString() + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_40);
        string second = tt.Seconds.ToString() + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_41);
        mTime.text = day + hour + min + second;
    }

    public void ClickClose(GameObject go)
    {
        CloseUI(mself);
        GameUI_NewMainController.Ins.uiList.Remove(this);
        if (GameUI_TotalHuoDong.Ins != null)
        {
            GameUI_TotalHuoDong.Ins.Close();
        }
    }

    void Update(params System.Object[] aryda)
    {
        // Builds one row per call. Once nowInitIndex reaches the list count nothing more happens,
        // and entries added to the list later get their rows on later ticks.
        if (nowInitIndex < GameNewActivity.Instance.stoneCombineList.Count)
        {
            GameObject itemObj = (GameObject)GameObject.Instantiate(baseItem);
            itemObj.SetActive(true);
            itemObj.transform.parent = table;
            // The row's object name is its index. GetReward parses the parent's name back to find
            // the list entry, so the claim control must be a direct child of the row object.
            itemObj.transform.name = nowInitIndex.ToString();
            itemObj.transform.localPosition = startPos + new Vector3(0, offY, 0) * nowInitIndex;
            GameUI_Ctrl_Activity_NewPreciousLvUpItem mItem = new GameUI_Ctrl_Activity_NewPreciousLvUpItem();
            mItemList.Add(mItem);
            mItem.InitUI(itemObj);
            mItem.mIndex = nowInitIndex;
            mItem.Init(GameNewActivity.Instance.stoneCombineList[nowInitIndex]);
            UIEventListener listener = mItem.mGet.GetComponent<UIEventListener>();
            listener.onClick = GetReward;
            nowInitIndex++;
        }
    }

    public void GetReward(GameObject go)
    {
        int GoIndex = int.Parse(go.transform.parent.name);
        Debug.Log(GoIndex);
        StoneNewCombineCtrl mctrl = GameNewActivity.Instance.stoneCombineList[GoIndex];
        if (mctrl != null)
        {
            // Only entries with state 1 send a request; for other states the click does nothing.
            if (mctrl.state == 1)
            {
                GameNewActivity.Instance.GameOPStoneCombine(mctrl.id);
                // Set on the shared instance, which the result callback reads to pick the row to
                // update.
                GameUI_Activity_StoneLvUp.Ins.NowGetIndex = GoIndex;
            }
        }
        
    }

    public void GetRewardCallBack(params object[] da)
    {
        // The first argument must be the list of gained items.
        List<GetItemCtrl> getlist = (List<GetItemCtrl>)da[0];
        OpenGetItem(getlist, mself.transform);
        mItemList[NowGetIndex].HaveGet(GameNewActivity.Instance.stoneCombineList[NowGetIndex]);
    }

    public static void OpenGetItem(List<GetItemCtrl> list, Transform _root)
    {
        GameObject mObj = (GameObject)GameObject.Instantiate((GameObject)Resources.Load(""));
        mObj.transform.parent = _root;
        mObj.transform.localPosition = new Vector3(0, 0, -500f);
        mObj.transform.localScale = new Vector3(1f, 1f, 1f);
        GameUI_GameGetItem mGameGetItem = mObj.GetComponent<GameUI_GameGetItem>();
        mGameGetItem.list = CheckGetList(list);
        mGameGetItem.Init();
    }

    /// <summary>
    /// Merges entries by item name: the first entry with a given name is kept and later ones add
    /// their count to it, so A×2, B×1, A×3 gives A×5, B×1. Entries with an empty name are dropped.
    /// The kept entries are the input objects themselves, so their counts change in place.
    /// </summary>
    static List<GetItemCtrl> CheckGetList(List<GetItemCtrl> list)
    {
        Dictionary<String, GetItemCtrl> mdic = new Dictionary<string, GetItemCtrl>();
        List<GetItemCtrl> mlist = new List<GetItemCtrl>();
        for (int i = 0; i < list.Count; i++)
        {
            if (!list[i].itemName.Equals(""))
            {
                if (!mdic.ContainsKey(list[i].itemName))
                {
                    mlist.Add(list[i]);
                    mdic.Add(list[i].itemName, list[i]);
                }
                else
                {
                    mdic[list[i].itemName].count += list[i].count;
                }
            }
        }

        return mlist;
    }
}

/// <summary>
/// Icon, count and name of one gained item.
/// </summary>
public class GetNewItemCtrl
{
    
    public Texture icon;
    public int count;
    public string itemName;
}
