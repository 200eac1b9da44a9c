/*
 * Drives the group-buy activity panel: activity text, prices, the bought count on a progress bar
 * with three reward boxes placed along it, and a countdown. It also opens the buy, box-reward and
 * gift sub-panels. InitUI adds the panel to GameUI_NewMainController.uiList, hooks OnCheckTme into
 * InitCltData's update list and registers three server callbacks. It then builds the label,
 * sprite, box and price-icon arrays and fills everything from GameNewActivity. The callbacks
 * refresh the box sprites and the count after a reward or a purchase, and CloseUI cancels the same
 * registrations before closing the object held in the static mself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameUI_Ctrl_Activity_NewLimiBuy : GameUIbase
{
    public GameUI_Ctrl_Activity_LimitBuy_BuyBag mBagItem;
    public GameUI_Ctrl_Activity_NewLimitBuyItem mExReward;
    public GameUI_Ctrl_Activity_LimitBuy_Gift mGift;

    static GameUI_Ctrl_Activity_NewLimiBuy ins;

    private GameUI_Ctrl_Activity_NewLimiBuy() { }
    /// <summary>
    /// Static, so it holds the root object passed to the latest InitUI. Close and GetRewardCallBack
    /// use it, and ClickClose uses it through CloseUI.
    /// </summary>
    private static GameObject mself = null;
    /// <summary>
    /// Same lookup as the other panels: reuses the instance stored under the class name in
    /// methodctorDic, or creates and stores one.
    /// </summary>
    public static GameUI_Ctrl_Activity_NewLimiBuy Ins
    {
        get
        {
            if (ins == null)
            {
                if (MonoManager.Ins.methodctorDic.ContainsKey("GameUI_Ctrl_Activity_NewLimiBuy"))
                {
                    ins = (GameUI_Ctrl_Activity_NewLimiBuy)(MonoManager.Ins.methodctorDic["GameUI_Ctrl_Activity_NewLimiBuy"]);
                }
                else
                {
                    ins = new GameUI_Ctrl_Activity_NewLimiBuy();
                    MonoManager.Ins.methodctorDic.Add("GameUI_Ctrl_Activity_NewLimiBuy", ins);
                }
            }
            return ins;
        }
    }

    /// <summary>
    /// Built in InitUI and indexed by box position in InitGameData. mBoxLabel, mBoxSp and mBox each
    /// hold three entries in box order; mGem holds the Gempri, Goldpri, Gemdis and Golddis objects
    /// in that order.
    /// </summary>
    public UILabel[] mBoxLabel;
    public UISprite[] mBoxSp;
    public GameObject[] mGem;
    public GameObject[] mBox;
    
    public UILabel Label2Label
    {
        get
        {
            return uicompent.GetUILabel("Label2");
        }
    }
    public UILabel Label3Label
    {
        get
        {
            return uicompent.GetUILabel("Label3");
        }
    }

    public UILabel Label4Label
    {
        get
        {
            return uicompent.GetUILabel("Label4");
        }
    }

    void initboxlabay()
    {
        List<UILabel> tmp = new List<UILabel>();
        tmp.Add(Label2Label);
        tmp.Add(Label3Label);
        tmp.Add(Label4Label);
        mBoxLabel = tmp.ToArray();

    }

    public UISprite zeroSprite
    {
        get
        {
            return uicompent.GetUISprite("0");
        }
    }

    public UISprite oneSprite
    {
        get
        {
            return uicompent.GetUISprite("1");
        }
    }

    public UISprite twoSprite
    {
        get
        {
            return uicompent.GetUISprite("2");
        }
    }

    void initboxSp()
    {
        List<UISprite> tmp = new List<UISprite>();
        tmp.Add(zeroSprite);
        tmp.Add(oneSprite);
        tmp.Add(twoSprite);
        mBoxSp = tmp.ToArray();

    }

    public Transform GempriTransform
    {
        get
        {
            return uicompent.GetTransform("Gempri");
        }
    }

    public Transform GoldpriTransform
    {
        get
        {
            return uicompent.GetTransform("Goldpri");
        }
    }

    public Transform GemdisTransform
    {
        get
        {
            return uicompent.GetTransform("Gemdis");
        }
    }

    public Transform GolddisTransform
    {
        get
        {
            return uicompent.GetTransform("Golddis");
        }
    }

    void initGemtanr()
    {
        List<GameObject> tmp = new List<GameObject>();
        tmp.Add(GempriTransform.gameObject);
        tmp.Add(GoldpriTransform.gameObject);
        tmp.Add(GemdisTransform.gameObject);
        tmp.Add(GolddisTransform.gameObject);
        mGem = tmp.ToArray();
    }

    public Transform box1Transform
    {
        get
        {
            return uicompent.GetTransform("box1");
        }
    }

    public Transform box2Transform
    {
        get
        {
            return uicompent.GetTransform("box2");
        }
    }

    public Transform box3Transform
    {
        get
        {
            return uicompent.GetTransform("box3");
        }
    }


    void initBoxtanr()
    {
        List<GameObject> tmp = new List<GameObject>();
        tmp.Add(box1Transform.gameObject);
        tmp.Add(box2Transform.gameObject);
        tmp.Add(box3Transform.gameObject);
        mBox = tmp.ToArray();
    }

    public GameObject ExRewardTransform
    {
        get
        {
            return uicompent.GetTransform("ExReward").gameObject;
        }
    }

    public GameObject BuyBagTransform
    {
        get
        {
            return uicompent.GetTransform("BuyBag").gameObject;
        }
    }

    public GameObject GiftBagTransform
    {
        get
        {
            return uicompent.GetTransform("GiftBag").gameObject;
        }
    }

    public UILabel mActInfo
    {
        get
        {
            return uicompent.GetUILabel("ActiviInfo");
        }
    }

    public UILabel mItemName
    {
        get
        {
            return uicompent.GetUILabel("EquipName");
        }
    }

    public UILabel mItemInfo
    {
        get
        {
            return uicompent.GetUILabel("EquipInfo");
        }
    }
    public UILabel mPrice
    {
        get
        {
            return uicompent.GetUILabel("pri");
        }
    }

    public UILabel mcurPrice
    {
        get
        {
            return uicompent.GetUILabel("curpri");
        }
    }

    public UILabel mRestTime
    {
        get
        {
            return uicompent.GetUILabel("RestTime");
        }
    }

    public UILabel mBuyCount
    {
        get
        {
            return uicompent.GetUILabel("BuyCount");
        }
    }
    public UILabel mBoxBuyCount
    {
        get
        {
            return uicompent.GetUILabel("Label");
        }
    }
    public UISlider mBoxSlider
    {
        get
        {
            return uicompent.GetUISlider("Progress Bar");
        }
    }

    public override void InitUI(GameObject obj)
    {
        base.InitUI(obj);
        mself = obj;

        InitCallBack();
        // These builders must run before InitGameData, which indexes every array they fill.
        initboxlabay();
        initboxSp();
        initBoxtanr();

        initGemtanr();
		

        InitGameData();
        Debug.Log(mBoxSp.Length);
    }

    /// <summary>
    /// Adapts the params signature used by InitCltData.RegisterUpdate to CheckTime; the arguments
    /// are ignored.
    /// </summary>
    void OnCheckTme(params object[] aryda)
    {
        CheckTime();
    }

    /// <summary>
    /// The panel added to uiList here is removed again by ClickClose. UnitCallBack cancels each of
    /// these registrations with the same handler and event name.
    /// </summary>
    public void InitCallBack()
    {
        GameUI_NewMainController.Ins.uiList.Add(this);

        InitCltData.RegisterUpdate(OnCheckTme);

        MonoManager.Ins.RegCallBack(GetRewardCallBack, "gameGroupBuyOKCallBack_game", false);
        MonoManager.Ins.RegCallBack(GetBagCallBack, "gameGroupBuyAwardOKCallBack_game", false);
        MonoManager.Ins.RegCallBack(GetBagCount, "gameGroupBuyCountOKCallBack_game", false);
    }

    public void UnitCallBack()
    {
        InitCltData.UnRegisterUpdate(OnCheckTme);

        MonoManager.Ins.CancelCallBack(GetRewardCallBack, "gameGroupBuyOKCallBack_game", true);
        MonoManager.Ins.CancelCallBack(GetBagCallBack, "gameGroupBuyAwardOKCallBack_game", true);
        MonoManager.Ins.CancelCallBack(GetBagCount, "gameGroupBuyCountOKCallBack_game", true);

    }

    /// <summary>
    /// Cancels the callbacks, unloads unused assets and resets the main menu type to NONE when a
    /// uiManager exists, then closes mself through the base class. It does not remove the panel
    /// from uiList; ClickClose does that after calling it.
    /// </summary>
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
        mActInfo.text = GameNewActivity.Instance.groupBuyActivityDesc;

        mItemName.text = GameNewActivity.Instance.groupBuyName;

        mItemInfo.text = GameNewActivity.Instance.groupBuyDesc;

        mPrice.text = GameNewActivity.Instance.groupBuyPrePrice.ToString();

        mcurPrice.text = GameNewActivity.Instance.groupBuyNowPrice.ToString();

        mBuyCount.text = GameNewActivity.Instance.groupBuyNowCount.ToString();

        groupBuyList = GameNewActivity.Instance.groupBuyList;

        // groupBuyList must hold exactly three entries here: maxCount reads index 2, and the loop
        // indexes the three-element mBoxSp, mBoxLabel and mBox arrays. The third entry's count is
        // the top of the bar, so every box position and the slider value are scaled by it.
        maxCount = groupBuyList[2].count;

        for (int i = 0; i < groupBuyList.Count; i++)
        {
            // State -1 picks the _1 sprite and any other state picks the _0 sprite. Box numbers
            // start at 2, so entry 0 uses box2_1 or box2_0. NewLimitBuyItem shows Btn_HaveGet for
            // that same -1 state.
            if (groupBuyList[i].state == -1)
            {
                mBoxSp[i].spriteName = "box" + (i + 2) + "_1";
            }
            else
            {
                mBoxSp[i].spriteName = "box" + (i + 2) + "_0";
            }

            mBoxLabel[i].text = groupBuyList[i].count.ToString();

            Vector3 tmpv = mBox[i].transform.localPosition;

            // Maps a count onto a 480-wide span centred on zero. With counts 10, 20 and 50,
            // maxCount is 50 and the boxes sit at x = -144, -48 and 240.
            float x = (float)(groupBuyList[i].count)/ maxCount*480-240;
            tmpv.x = x;
            mBox[i].transform.localPosition = tmpv;
        }

        // Shows for example 25/50, and the slider below gets 25 / 50 = 0.5; the float cast keeps
        // the fraction instead of integer division.
        mBoxBuyCount.text = mBuyCount.text + "/" + maxCount;

        float tmp = (float)GameNewActivity.Instance.groupBuyNowCount / maxCount;

        mBoxSlider.sliderValue = tmp;


        // Gem activities show Gempri and Goldpri and hide Gemdis and Golddis; any other coin type
        // shows the opposite pair.
        if (GameNewActivity.Instance.coinType == DropType.GEM)
        {
            mGem[0].SetActive(true);
            mGem[1].SetActive(true);
            mGem[2].SetActive(false);
            mGem[3].SetActive(false);
        }
        else
        {
            mGem[0].SetActive(false);
            mGem[1].SetActive(false);
            mGem[2].SetActive(true);
            mGem[3].SetActive(true);
        }
    }

    /// <summary>
    /// Runs on each update through OnCheckTme, so the label follows groupBuyLeftTime. Only the
    /// Days, Hours, Minutes and Seconds parts are written, each followed by its localized unit
    /// text.
    /// </summary>
    void CheckTime()
    {
        var leftTime = GameNewActivity.Instance.groupBuyLeftTime;
        mRestTime.text = leftTime.Days + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_38) +
            leftTime.Hours + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_39) +
            leftTime.Minutes + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_40) +
            leftTime.Seconds + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_41);
    }

    /// <summary>
    /// CloseUI runs first, then the panel leaves uiList, and the GameUI_TotalHuoDong instance is
    /// closed when there is one.
    /// </summary>
    public void ClickClose(GameObject go)
    {
        CloseUI(mself);
        GameUI_NewMainController.Ins.uiList.Remove(this);
        if (GameUI_TotalHuoDong.Ins != null)
        {
            GameUI_TotalHuoDong.Ins.Close();
        }
    }

    /// <summary>
    /// Activates the BuyBag child, binds the NewBuyBag controller to it and passes the current
    /// group-buy price.
    /// </summary>
    public void Buy(GameObject go)
    {
        BuyBagTransform.SetActive(true);
        GameUI_Ctrl_Activity_LimitBuy_NewBuyBag.Ins.InitUI(BuyBagTransform);
        GameUI_Ctrl_Activity_LimitBuy_NewBuyBag.Ins.Init(GameNewActivity.Instance.groupBuyNowPrice);
    }
	int mOpenBoxIndex = 0;
    public void OpenBox(GameObject obj)
    {
        // The clicked object's name must parse as an integer index into groupBuyList; a
        // non-numeric name throws FormatException. The index is also stored in the box
        // controller's mIndex before its Init receives that entry.
        mOpenBoxIndex = int.Parse(obj.name);
        ExRewardTransform.SetActive(true);
        GameUI_Ctrl_Activity_NewLimitBuyItem.Ins.InitUI(ExRewardTransform);
        GameUI_Ctrl_Activity_NewLimitBuyItem.Ins.mIndex = mOpenBoxIndex;
        GameUI_Ctrl_Activity_NewLimitBuyItem.Ins.Init(groupBuyList[mOpenBoxIndex]);
    }
    public void CloseBox(GameObject go = null)
    {
        ExRewardTransform.SetActive(false);
    }
    public void CloseBuyItem(GameObject go = null)
    {
        BuyBagTransform.SetActive(false);
    }

    List<GroupNewBuyCtrl> groupBuyList;
    int maxCount;
    /// <summary>
    /// da[0] must be a List&lt;GetItemCtrl&gt;. After showing the received items, it re-reads
    /// groupBuyList and refreshes only the box sprites, so an entry now at state -1 switches to its
    /// _1 sprite while the labels, positions and bar stay as they were.
    /// </summary>
    public void GetRewardCallBack(params object[] da)
    {
        List<GetItemCtrl> itemlist = (List<GetItemCtrl>)da[0];
        GameUI_MainManager.uiManager.OpenGetItem(itemlist,mself.transform);

        groupBuyList = GameNewActivity.Instance.groupBuyList;

        for (int i = 0; i < groupBuyList.Count; i++)
        {
            if (groupBuyList[i].state == -1)
            {
                mBoxSp[i].spriteName = "box" + (i + 2) + "_1";
            }
            else
            {
                mBoxSp[i].spriteName = "box" + (i + 2) + "_0";
            }
        }
    }

    /// <summary>
    /// Shows a confirmation with the LANG_82 text and asks GameNewActivity for the current
    /// group-buy count. GetBagCount is the handler registered for the count event and redraws the
    /// bar.
    /// </summary>
    public void GetBagCallBack(params object[] da)
    {
        List<GetItemCtrl> itemlist = (List<GetItemCtrl>)da[0];
        GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_82));
        GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
        GameNewActivity.Instance.GameGetGroupBuyCount();
    }

    /// <summary>
    /// Uses the maxCount set by InitGameData, so it depends on InitUI having run. For example, a
    /// new count of 30 with maxCount 50 gives the text 30/50 and a slider value of 0.6.
    /// </summary>
    public void GetBagCount(params object[] da)
    {
        mBuyCount.text = GameNewActivity.Instance.groupBuyNowCount.ToString();

        mBoxBuyCount.text = mBuyCount.text + "/" + maxCount;

        float tmpv = (float)GameNewActivity.Instance.groupBuyNowCount / maxCount;

        mBoxSlider.sliderValue = tmpv;
    }

    /// <summary>
    /// Binds the shared NewGift controller to the GiftBag child and fills its drop slots.
    /// </summary>
    public void OpenGift(GameObject go)
    {
        GiftBagTransform.SetActive(true);
        GameUI_Ctrl_Activity_LimitBuy_NewGift.Ins.InitUI(GiftBagTransform);
        GameUI_Ctrl_Activity_LimitBuy_NewGift.Ins.Init();
    }

    public void CloseGift(GameObject go)
    {
        GiftBagTransform.SetActive(false);
    }
}
