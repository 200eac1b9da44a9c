/*
 * Main lottery page. It builds one extra-reward icon, three normal-reward icons and a three-point
 * timeline, and registers LateUpdate with InitCltData. RefreshUI picks the lottery list for the
 * current activity hour, moves the timeline mark and shows the drops of the list's first entry as
 * the extra reward and those of its second entry as normal rewards. It also fills the player's
 * lottery count and a rule text. RefreshLeftTime links the two parts: LateUpdate writes the
 * countdown only after a refresh has found data.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameUI_Page_NewMainPage : GameUIbase
{
    //单例
    static GameUI_Page_NewMainPage ins;

    /// <summary>
    /// Creates the instance once and keeps it in MonoManager.Ins.methodctorDic under the class
    /// name. Later reads reuse the stored object.
    /// </summary>
    public static GameUI_Page_NewMainPage Ins
    {
        get
        {
            if (ins == null)
            {
                string str = "GameUI_Page_NewMainPage";
                object o = null;
                if (MonoManager.Ins.methodctorDic.TryGetValue(str, out o))
                {
                    ins = (GameUI_Page_NewMainPage)o;
                }
                else
                {
                    ins = new GameUI_Page_NewMainPage();
                    MonoManager.Ins.methodctorDic.Add(str, ins);
                }
            }

            return ins;
        }
    }

    public GameUI_Icon_NewBonusItem Item_Ex;
    public GameUI_Icon_NewBonusItem[] Item_Normal;
    public GameUI_Table_NewTimePoint TimePoint;

    private static GameObject mself = null;

    /// <summary>
    /// BONUS is the list chosen for the current hour. Bonus_Ex and Bonus_Normal are its first and
    /// second entries.
    /// </summary>
    List<OpNewLotteryConfigs> BONUS;
    OpNewLotteryConfigs Bonus_Ex;
    OpNewLotteryConfigs Bonus_Normal;

    /// <summary>
    /// Wraps the TimePoint child so RefreshUI can move the highlighted period.
    /// </summary>
    public void inittimepnt()
    {
        TimePoint = new GameUI_Table_NewTimePoint();
        TimePoint.InitUI(TimePointTransform.gameObject);
    }

    #region UI装配
    public UILabel LeftTime
    {
        get
        {
            return uicompent.GetUILabel("TotalTime");
        }
    }

    public UILabel MyLotteryCount
    {
        get
        {
            return uicompent.GetUILabel("MyLotteryCount");
        }
    }

    public UILabel LotteryRole
    {
        get
        {
            return uicompent.GetUILabel("Label");
        }
    }

    public Transform BonusExTransform
    {
        get
        {
            return uicompent.GetTransform("BonusEx");
        }
    }

    public Transform BonusNormal1Transform
    {
        get
        {
            return uicompent.GetTransform("BonusNormal1");
        }
    }

    public Transform BonusNormal2Transform
    {
        get
        {
            return uicompent.GetTransform("BonusNormal2");
        }
    }

    public Transform BonusNormal3Transform
    {
        get
        {
            return uicompent.GetTransform("BonusNormal3");
        }
    }
    public Transform TimePointTransform
    {
        get
        {
            return uicompent.GetTransform("TimePoint");
        }
    }
    #endregion

    #region 初始化
    /// <summary>
    /// Builds the single icon for the extra reward.
    /// </summary>
    void initbonusex()
    {
        //初始化额外奖励
        Item_Ex = new GameUI_Icon_NewBonusItem();
        Item_Ex.InitUI(BonusExTransform.gameObject);
    }

    /// <summary>
    /// Builds the three normal icons, in the order BonusNormal1 to BonusNormal3. RefreshUI fills
    /// them in that same order.
    /// </summary>
    void initbonusarray()
    {
        List<GameUI_Icon_NewBonusItem> list = new List<GameUI_Icon_NewBonusItem>();

        GameUI_Icon_NewBonusItem item1 = new GameUI_Icon_NewBonusItem();
        item1.InitUI(BonusNormal1Transform.gameObject);
        list.Add(item1);

        GameUI_Icon_NewBonusItem item2 = new GameUI_Icon_NewBonusItem();
        item2.InitUI(BonusNormal2Transform.gameObject);
        list.Add(item2);

        GameUI_Icon_NewBonusItem item3 = new GameUI_Icon_NewBonusItem();
        item3.InitUI(BonusNormal3Transform.gameObject);
        list.Add(item3);

        Item_Normal = list.ToArray();
    }

    /// <summary>
    /// The icons and the timeline are built before OnEnable because ClearUI and RefreshUI use them
    /// without null checks. LateUpdate is registered only after that first refresh.
    /// </summary>
    public override void InitUI(GameObject obj)
    {
        mself = obj;
        base.InitUI(obj);

        initbonusex();
        initbonusarray();
        inittimepnt();
        //刷新ui
        OnEnable();

        InitCltData.RegisterUpdate(LateUpdate);
    }
    #endregion

    #region UI事件
    public void Open()
    {

    }

    /// <summary>
    /// Stays false until a refresh finds reward data, and is not set back afterwards. The countdown
    /// fields below are written only by LateUpdate.
    /// </summary>
    bool RefreshLeftTime = false;
    int LeftHours = 0;
    int LeftMinutes = 0;
    int LeftSecond = 0;

    public void OnEnable()
    {
        Debug.Log("UI开启");
        ClearUI();
        RefreshUI();
    }

    void LateUpdate(params object[] da)
    {
        // On every registered update, copies the activity's remaining lottery time into the label.
        if (RefreshLeftTime)
        {
            LeftHours = GameNewActivity.Instance.lotteryLeftTime.Hours;
            LeftMinutes = GameNewActivity.Instance.lotteryLeftTime.Minutes;
            LeftSecond = GameNewActivity.Instance.lotteryLeftTime.Seconds;
            // The parts are not zero-padded: 1 hour 5 minutes 3 seconds shows "1:5:3".
            LeftTime.text = LeftHours.ToString()+":"+LeftMinutes+":"+LeftSecond;
        }
    }

    /// <summary>
    /// Picks the list by hour: 1 to 12 uses lottery_12 (point 0), 13 to 21 uses lottery_21 (point
    /// 1), 22 to 24 and 0 use lottery_24 (point 2).
    /// </summary>
    void RefreshUI()
    {
        // Uses the hour of GameNewActivity.nowTime, not the device clock.
        int point = GameNewActivity.Instance.nowTime.Hour;
        Debug.Log("Point:" + point);
        if (point > 0 && point <= 12)
        {
            BONUS = GameNewActivity.Instance.lottery_12;
            TimePoint.ChangePoint(0);
        }

        if(point>12 && point <= 21)
        {
            BONUS = GameNewActivity.Instance.lottery_21;
            TimePoint.ChangePoint(1);
        }

        if ((point > 21 && point <= 24) || point == 0)
        {
            BONUS = GameNewActivity.Instance.lottery_24;
            TimePoint.ChangePoint(2);
        }

        // With no data, the page stays cleared and the countdown does not start.
        if(BONUS==null || BONUS.Count == 0)
        {
            Debug.LogError("没有奖励数据");
            return;
        }
        RefreshLeftTime = true;

        // Only the text after the last underscore is shown: "a_b_c" shows "c", and a string with
        // no underscore is shown whole.
        string[] Loc = GameNewActivity.Instance.lotteryInfo.Split('_');
        LotteryRole.text = Loc[Loc.Length - 1];

        MyLotteryCount.text = GameNewActivity.Instance.nowLotteryCount.ToString();
        // Reads BONUS[0] and BONUS[1], so the chosen list is expected to hold at least two
        // entries.
        Bonus_Ex = BONUS[0];
        Bonus_Normal = BONUS[1];

        //物品
        List<OpNewDropCtrl> drops = ServerNewActivity.Instance.opDropConfigs[Bonus_Ex.dropId];
        // The extra reward shows only the first drop of its drop list.
        Item_Ex.Insert(GetIcon(drops[0]), drops[0].count);

        List<OpNewDropCtrl> drops_Normal = ServerNewActivity.Instance.opDropConfigs[Bonus_Normal.dropId];
        // Drops fill Item_Normal in order, one drop per icon slot.
        for (int i = 0; i < drops_Normal.Count; i++)
        {
            Item_Normal[i].Insert(GetIcon(drops_Normal[i]), drops_Normal[i].count);
        }
    }

    /// <summary>
    /// Empties the extra icon and all three normal icons before a refresh fills them.
    /// </summary>
    void ClearUI()
    {
        Item_Ex.Clear();
        for (int i = 0; i < Item_Normal.Length; i++)
        {
            Item_Normal[i].Clear();
        }
    }

    #endregion

    /// <summary>
    /// Chooses the icon loader by drop type. Cards and card chips use the card's pet icon, and
    /// equipment and its chips use the equipment icon. Gold loads the fixed "gold" asset and items
    /// use the item icon. Crystal, and any type not listed, returns null.
    /// </summary>
    private Texture GetIcon(OpNewDropCtrl drops)
    {
        Texture _texture = null;

        switch ((DropType)drops.dropType)
        {
            //高岭
            case DropType.CARD:
                _texture = HxSingleton<HxIO>.Ins.LoadPetIcon(ClientCardData.Instance.GetClientCardCtrl(drops.dropId).icon);
                break;
            //高碎
            case DropType.CardChip:
                _texture = HxSingleton<HxIO>.Ins.LoadPetIcon(ClientCardData.Instance.GetClientCardCtrl(drops.dropId).icon);
                break;
            //高班
            case DropType.EQUIP:
                _texture = HxSingleton<HxIO>.Ins.LoadEquip(ClientEquipment.Instance.GetEquipCtrl(drops.dropId).icon);
                break;
            //高班碎片
            case DropType.EquipmentChip:
                _texture = HxSingleton<HxIO>.Ins.LoadEquip(ClientEquipment.Instance.GetEquipCtrl(drops.dropId).icon);
                break;
            //金币
            case DropType.GOLD:
                _texture = HxSingleton<HxIO>.Ins.LoadOther("gold");
                break;
            //道具
            case DropType.ITEM:
                _texture = HxSingleton<HxIO>.Ins.LoadItem(ClientItemData.Instance.GetClientItemCtrl(drops.dropId).icon);
                break;
            //水晶
            case DropType.CRYSTAL:
                break;
        }
        return _texture;
    }
}
