/*
 * Drives the daily-spend activity panel: a header with the gem cost, a featured reward and a
 * countdown, plus a table of reward rows built from GameNewActivity.Instance.dailyCostList. InitUI
 * resets the row counters and registers OnCheckTme and Update as per-tick callbacks. It also
 * subscribes GetRewardCallBack to the GameDailyCostCallBack_Game event, then fills the header.
 * Update adds one row per tick and names each row by its list index. A click on a row's claim
 * button sends the claim and stores the row in NowGetIndex, which the reward callback then uses to
 * repaint that row; CloseUI undoes the registrations.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GameUI_Ctrl_Activity_NewDailyConsum : GameUIbase
{
    static private GameUI_Ctrl_Activity_NewDailyConsum ins;

    public string mResponId;

    public int mdailyCostNowCount;

    public bool beOpen = false;

    public float ctrlAppearTime = 0.2f;

    /// <summary>
    /// Returns the shared instance by first looking it up under the class name in
    /// MonoManager.Ins.methodctorDic, so every caller gets the same object; only when that key is
    /// absent does it construct one and store it there.
    /// </summary>
    public static GameUI_Ctrl_Activity_NewDailyConsum Ins
    {
        get
        {
            if (ins == null)
            {
                string ctorname = "GameUI_Ctrl_Activity_NewDailyConsum";


                object obj = null;
                if (MonoManager.Ins.methodctorDic.TryGetValue(ctorname, out obj))
                {
                    ins = (GameUI_Ctrl_Activity_NewDailyConsum)obj;
                }
                else
                {
                    ins = new GameUI_Ctrl_Activity_NewDailyConsum();
                    MonoManager.Ins.methodctorDic.Add(ctorname, ins);
                }
            }


            return ins;
        }
    }

    /// <summary>
    /// Private, so instances come only through Ins.
    /// </summary>
    GameUI_Ctrl_Activity_NewDailyConsum() { }



    /// <summary>
    /// Root object passed to InitUI; CloseUI closes this root whatever object it is handed, and the
    /// reward popup is placed under it.
    /// </summary>
    static private GameObject mself = null;



    /// <summary>
    /// Each widget property looks its child up by name through uicompent on every access; no
    /// reference is cached.
    /// </summary>
    public UILabel mTime
    {
        get { return uicompent.GetUILabel("RestTime"); }
    }

    public UILabel mGemValue
    {
        get { return uicompent.GetUILabel("GemValue"); }
    }

    public UILabel mResponName
    {
        get { return uicompent.GetUILabel("Name"); }
    }

    public UITexture mResponIcon
    {
        get { return uicompent.GetUITexture("Icon"); }
    }

    public TweenScale MainBG
    {
        get { return uicompent.GetTweenScale("MainBG"); }
    }

    public Transform uiCtrl
    {
        get { return uicompent.GetTransform("Ctrl"); }
    }

    public GameObject baseItem
    {
        // Template row cloned by Update for every entry; clones are activated after cloning.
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
        // Resetting the counters means a reopened panel builds its rows from index 0 again and
        // does not reuse an earlier claim index.
        nowInitIndex = 0;
        NowGetIndex = 0;
        InitCallBack();

        InitGameData();

    }

    public void InitCallBack()
    {
        // ClickClose removes the panel from this list again; CloseUI does not.
        GameUI_NewMainController.Ins.uiList.Add(this);
        // Both callbacks are then run by InitCltData.Check until UnitCallBack unregisters them.
        InitCltData.RegisterUpdate(OnCheckTme);
        InitCltData.RegisterUpdate(Update);
        MonoManager.Ins.RegCallBack(GetRewardCallBack, "GameDailyCostCallBack_Game", false);
    }

    public void UnitCallBack()
    {
        InitCltData.UnRegisterUpdate(OnCheckTme);
        InitCltData.UnRegisterUpdate(Update);
        MonoManager.Ins.CancelCallBack(GetRewardCallBack, "GameDailyCostCallBack_Game", true);
    }

    /// <summary>
    /// Adapter with the CommonCallBack signature; the arguments are ignored.
    /// </summary>
    private void OnCheckTme(params object[] aryda)
    {
        CheckTime();
    }


    public override void CloseUI(GameObject go)
    {
        // Unregistering first stops row building and the countdown before the panel is closed.
        UnitCallBack();
        Resources.UnloadUnusedAssets();
        if (GameUI_MainManager.uiManager != null)
        {
            // Clears the main manager's record of the open menu, when a manager exists.
            GameUI_MainManager.uiManager.mainMenuUIType = GameUIType.NONE;
        }

        Close();
    }


    private void Close()
    {
        base.CloseUI(mself);
    }



    private void InitGameData()
    {
        // A fresh row list on each open; its indices match dailyCostList because Update adds rows
        // in list order.
        mItemList = new List<GameUI_Ctrl_Activity_NewDailyConsumItem>();

        //成本

        mGemValue.text = GameNewActivity.Instance.titleCost.ToString() + "";


        //响应

        OpNewDropCtrl nowResponDrop = GameNewActivity.Instance.titleDailyCostDrop;
        mResponId = nowResponDrop.dropId;
        mdailyCostNowCount = GameNewActivity.Instance.dailyCostNowCount;
        // The featured reward's drop type picks which data table supplies its icon and name; GOLD
        // needs no id, and an unknown type leaves icon and name unchanged.
        DropType nowResponType = (DropType)nowResponDrop.dropType;
        switch (nowResponType)
        {
            case DropType.ITEM:
                ClientItemCtrl item = ClientItemData.Instance.GetClientItemCtrl(mResponId);
                mResponIcon.mainTexture = HxSingleton<HxIO>.Ins.LoadItem(item.icon);
                mResponName.text = item.name;
                break;
            case DropType.EQUIP:
                ClientEquipmentCtrl equip = ClientEquipment.Instance.GetEquipCtrl(mResponId);
                mResponIcon.mainTexture = HxSingleton<HxIO>.Ins.LoadEquip(equip.icon);
                mResponName.text = equip.name;
                break;
            case DropType.CARD:
                ClientCardCtrl pet = ClientCardData.Instance.dic[mResponId];
                mResponIcon.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(pet.icon);
                mResponName.text = pet.name;
                break;
            case DropType.GOLD:
                mResponIcon.mainTexture = HxSingleton<HxIO>.Ins.LoadOther("gold");
                mResponName.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_61);
                break;
            // Chip types reuse the card or equipment entry with the same id and append a localized
            // chip label inside a colour tag.
            case DropType.CardChip:
                ClientCardCtrl stpet = ClientCardData.Instance.dic[mResponId];
                mResponIcon.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(stpet.icon);
                mResponName.text = stpet.name + "[ff0000](" + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_53) + ")[-]";
                break;
            case DropType.EquipmentChip:
                ClientEquipmentCtrl stequip = ClientEquipment.Instance.GetEquipCtrl(mResponId);
                mResponIcon.mainTexture = HxSingleton<HxIO>.Ins.LoadEquip(stequip.icon);
                mResponName.text = stequip.name + "[ff0000](" + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_50) + ")[-]";
                break;
            default:

                break;
        }

    }


    /// <summary>
    /// Rebuilds the countdown each tick from dailyCostLeftTime, with no zero padding; 1 day 2 h 3
    /// min 4 s gives 1, LANG_38, 2, LANG_39, 3, LANG_40, 4, LANG_41 in that order.
    /// </summary>
    private void CheckTime()
    {
        TimeSpan timeSpan = GameNewActivity.Instance.dailyCostLeftTime;
        mTime.text = timeSpan.Days.ToString() + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_38)
                + timeSpan.Hours.ToString() + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_39)
                + timeSpan.Minutes.ToString() + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_40)
                + timeSpan.Seconds.ToString() + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_41);


    }

    /// <summary>
    /// Closes this panel, removes it from the main controller's list and closes the enclosing
    /// activity window if one exists.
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

    private List<GameUI_Ctrl_Activity_NewDailyConsumItem> mItemList = new
        List<GameUI_Ctrl_Activity_NewDailyConsumItem>();

    /// <summary>
    /// Row n is placed at startPos plus n times offY on y, so row 2 lands at y = 126 + 2 × -170 =
    /// -214.
    /// </summary>
    public Vector3 startPos = new Vector3(0f, 126f, -5f);
    public float offY = -170;
    /// <summary>
    /// Number of rows built so far, which is also the index of the next row to build.
    /// </summary>
    public int nowInitIndex = 0;

    /// <summary>
    /// Row of the last claim sent; only one pending claim is tracked, so a second click before the
    /// reply overwrites it.
    /// </summary>
    public int NowGetIndex = 0;

    public void GetReward(GameObject go)
    {
        // The clicked object is the row's claim button, and its parent is the row Update named
        // after its list index, so the index is read back from that name; the button must stay a
        // direct child of the row.
        int index = int.Parse(go.transform.parent.name);
        Debug.Log(index);

        DailyNewCostCtrl ctrl = GameNewActivity.Instance.dailyCostList[index];
        // Only state 1, claimable, sends a claim; a null entry or any other state is ignored.
        if (ctrl != null && ctrl.state == 1)
        {
            GameNewActivity.Instance.GameOPDailyCost(ctrl.id);
            NowGetIndex = index;
        }
    }


    /// <summary>
    /// Builds at most one row per call, so five entries take five ticks, and does nothing once
    /// every entry has a row; entries added to the list later are picked up on a later tick.
    /// </summary>
    void Update(params object[] aryda)
    {
        if (nowInitIndex < GameNewActivity.Instance.dailyCostList.Count)
        {
            GameObject obj = (GameObject)GameObject.Instantiate(baseItem);
            obj.SetActive(true);
            obj.transform.parent = table;
            obj.name = nowInitIndex.ToString();
            obj.transform.localPosition = startPos + new Vector3(0, offY, 0) * nowInitIndex;
            // InitUI runs on the clone before Init, which reads the clone's widgets.
            GameUI_Ctrl_Activity_NewDailyConsumItem comp = new GameUI_Ctrl_Activity_NewDailyConsumItem();
            comp.InitUI(obj);
            mItemList.Add(comp);

            // The click handler is routed to this panel's GetReward, not to the row.
            comp.mIndex = nowInitIndex;
            comp.Init(GameNewActivity.Instance.dailyCostList[nowInitIndex]);
            UIEventListener el = comp.mGet.GetComponent<UIEventListener>();
            el.onClick = GetReward;


            nowInitIndex++;
        }
    }

    /// <summary>
    /// Handles the claim reply: da[0] holds the granted items, shown in a popup under this panel,
    /// then the row at NowGetIndex is repainted from its current list entry.
    /// </summary>
    public void GetRewardCallBack(params object[] da)
    {
        List<GetItemCtrl> items = (List<GetItemCtrl>)da[0];
        GameUI_MainManager.uiManager.OpenGetItem(items, mself.transform);
        mItemList[NowGetIndex].HaveGet(GameNewActivity.Instance.dailyCostList[NowGetIndex]);
    }


}
