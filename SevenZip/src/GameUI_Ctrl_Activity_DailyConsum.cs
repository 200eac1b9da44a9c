/*
 * Drives the daily-spending activity panel. Awake fills the header from GameActivities: the gem
 * total, plus the icon and name of the title reward. It then starts a countdown that refreshes
 * once a second. Update builds one reward row per frame from dailyCostList, placing each row below
 * the previous one and giving it its index. GetRewardCallBack shows the obtained items and
 * refreshes the row whose index is in NowGetIndex; a row's GetReward writes that index. Closing
 * cancels the countdown and destroys the panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameUI_Ctrl_Activity_DailyConsum : GameUI
{
    /// <summary>
    /// Assigned in Awake after Init has run; rows write NowGetIndex through it.
    /// </summary>
    public static GameUI_Ctrl_Activity_DailyConsum Instance;

    public UILabel mTime;

    public UILabel mGemValue;

    public UILabel mResponName;

    public UITexture mResponIcon;

    public Vector3 startPos;

    /// <summary>
    /// Vertical step between rows; row n sits at startPos + (0, offY * n, 0).
    /// </summary>
    public float offY;

    /// <summary>
    /// Number of rows built so far; Update keeps adding rows while this is below
    /// dailyCostList.Count.
    /// </summary>
    public int nowInitIndex = 0;

    public GameObject baseItem;

    public Transform table;

    /// <summary>
    /// Index of the row that GetRewardCallBack refreshes; it must point at an existing entry in
    /// mItemList.
    /// </summary>
    public int NowGetIndex = 0;

    public string mResponId;

    public int mdailyCostNowCount = 0;

    /// <summary>
    /// Rows are appended in build order, so list position equals the row's mIndex and its
    /// dailyCostList index.
    /// </summary>
    private List<GameUI_Ctrl_Activity_DailyConsumItem> mItemList = new List<GameUI_Ctrl_Activity_DailyConsumItem>();


    void Awake()
    {
        Init();
        // Instance is set only after Init, so code reached from Init cannot use Instance to find
        // this panel yet.
        Instance = this;
    }
    public override void Init()
    {
        InitCallBack();
        InitGameData();
    }

    public override void InitCallBack()
    {
    }

    public override void UnitCallBack()
    {
    }

    public override void CloseUI(GameUIType type)
    {
        base.CloseUI(type);
        // Stops the pending CheckTime reschedule before the object is destroyed; the string must
        // match the name passed to Invoke.
        CancelInvoke("CheckTime");
        Close();
    }

    void Close()
    {
        Destroy(gameObject);
    }
    /// <summary>
    ///  初始化界面
    /// </summary>
    private void InitGameData()
    {
        // Starts empty so rows added by Update line up with nowInitIndex from 0.
        mItemList = new List<GameUI_Ctrl_Activity_DailyConsumItem>();
        mGemValue.text = GameActivities.Instance.titleCost.ToString();
        OpDropCtrl titleDrop = GameActivities.Instance.titleDailyCostDrop;
        mResponId = titleDrop.dropId;
        mdailyCostNowCount = GameActivities.Instance.dailyCostNowCount;
        // The drop type picks both the icon loader and the name source; an unlisted type leaves
        // the icon and name as they were.
        DropType type = (DropType)titleDrop.dropType;
        switch (type)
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
                // Cards come from the dictionary by id rather than from a getter method.
                ClientCardCtrl card = ClientCardData.Instance.dic[mResponId];
                mResponIcon.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(card.icon);
                mResponName.text = card.name;
                break;
            case DropType.GOLD:
                // Gold has no id lookup: it uses a fixed texture and a language string.
                mResponIcon.mainTexture = HxSingleton<HxIO>.Ins.LoadOther("gold");
                mResponName.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_61);
                break;
            case DropType.CardChip:
                ClientCardCtrl cardchip = ClientCardData.Instance.dic[mResponId];
                mResponIcon.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(cardchip.icon);
                // Chips reuse the card's icon and name and add a red suffix using the label's
                // [ff0000]…[-] color tags.
                mResponName.text = cardchip.name + "[ff0000](" + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_53) + ")[-]";
                break;
            case DropType.EquipmentChip:
                ClientEquipmentCtrl equipChip = ClientEquipment.Instance.GetEquipCtrl(mResponId);
                mResponIcon.mainTexture = HxSingleton<HxIO>.Ins.LoadEquip(equipChip.icon);
                mResponName.text = equipChip.name + "[ff0000](" + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_50) + ")[-]";
                break;
            default:
                break;
        }

        // The first call paints the time at once; after that CheckTime reschedules itself every
        // second.
        CheckTime();
    }

    void CheckTime()
    {
        System.TimeSpan timeSpan = GameActivities.Instance.dailyCostLeftTime;
        // The remaining time is read fresh on each tick. For example, 1 day 2 h 3 min 4 s becomes
        // "1" + LANG_38 + "2" + LANG_39 + "3" + LANG_40 + "4" + LANG_41.
        mTime.text = timeSpan.Days.ToString() + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_38) + timeSpan.Hours.ToString() + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_39) + timeSpan.Minutes.ToString() + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_40) + timeSpan.Seconds.ToString() + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_41);
        Invoke("CheckTime", 1.0f);
    }

    public void ClickClose()
    {
        CloseUI(GameUIType.NONE);
        // Also closes the enclosing activity window when one exists.
        if (GameUI_TotalHuoDong.Ins != null)
        {
            GameUI_TotalHuoDong.Ins.Close();
        }
    }

    void Update()
    {
        // Builds at most one row per frame, so 5 entries need 5 frames; entries added to the list
        // later also get rows.
        if (nowInitIndex < GameActivities.Instance.dailyCostList.Count)
        {
            GameObject item = (GameObject)Instantiate(baseItem);
            item.SetActive(true);
            // Parent first, so the localPosition below is relative to the table.
            item.transform.parent = table;
            // Example: startPos (0,0,0), offY -100 and index 2 give y = -200.
            item.transform.localPosition = startPos + new Vector3(0, offY, 0) * nowInitIndex;
            GameUI_Ctrl_Activity_DailyConsumItem itemCtrl = item.GetComponent<GameUI_Ctrl_Activity_DailyConsumItem>();
            mItemList.Add(itemCtrl);
            itemCtrl.mIndex = nowInitIndex;
            itemCtrl.Init(GameActivities.Instance.dailyCostList[nowInitIndex]);
            nowInitIndex++;
        }
    }
    public void GetRewardCallBack(List<GetItemCtrl> list)
    {
        GameUI_MainManager.uiManager.OpenGetItem(list, transform);
        // Re-reads the entry at NowGetIndex so the row shows its updated state.
        mItemList[NowGetIndex].HaveGet(GameActivities.Instance.dailyCostList[NowGetIndex]);
    }
}
