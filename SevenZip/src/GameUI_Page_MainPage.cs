/*
 * Main lottery page. On enable it highlights the time slot for the current hour, clears the icon
 * slots and fills them from the first two BONUS entries. Once data is present, LateUpdate writes
 * the left-time label every frame. GetIcon picks a loader by drop type.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUI_Page_MainPage : MonoBehaviour
{
    #region 活动参数变量
    public GameUI_Icon_BonusItem Item_Ex;
    public GameUI_Icon_BonusItem[] Item_Normal;

    public UILabel LeftTime;

    public UILabel MyLotteryCount;

    public UILabel LotteryRole;

    /// <summary>
    /// Turned on only after RefreshUI finds bonus data. Until then, LateUpdate leaves LeftTime
    /// untouched.
    /// </summary>
    bool RefreshLeftTime = false;

    int LeftHours;
    int LeftMinutes;
    int LeftSecond;

    public GameUI_Table_TimePoint TimePoint;
    #endregion
    #region 活动数据变量
    OpLotteryConfigs Bonus_TheFirst;
    OpLotteryConfigs Bonus_TheSecond;
    OpLotteryConfigs Bonus_TheThird;

    List<OpLotteryConfigs> BONUS;
    #endregion

    OpLotteryConfigs Bonus_Ex;
    OpLotteryConfigs Bonus_Normal;

    public void Open()
    {

    }

    void OnEnable()
    {
        Debug.Log("UI开启");

        ClearUI();
        RefreshUI();
    }

    void LateUpdate()
    {
        // The fields are printed without padding. Example: 5, 7 and 9 show as "5:7:9".
        if (RefreshLeftTime) LeftTime.text = LeftHours.ToString()+":"+LeftMinutes + ":" + LeftSecond;
    }

    void RefreshUI()
    {
        // Hours 1 to 12 select slot 0, 13 to 21 slot 1 and 22 to 24 slot 2. DateTime.Hour is never
        // 24, so hour 0 selects slot 2 as well.
        int Hours = GameActivities.Instance.nowTime.Hour;

        // The three ranges do not overlap, so exactly one ChangePoint call runs. Example: hour 13
        // selects slot 1.
        if (Hours > 0 && Hours <= 12)
        {
            TimePoint.ChangePoint(0);
        }
        if (Hours > 12 && Hours <= 21)
        {
            TimePoint.ChangePoint(1);
        }
        if ((Hours > 21 && Hours <= 24) || Hours == 0)
        {
            TimePoint.ChangePoint(2);
        }

        // The time point is set even when there is no bonus data. The cleared icons then stay
        // empty.
        if (BONUS == null || BONUS.Count == 0)
        {
            Debug.LogError("没有奖励数据");
            return;
        }

        RefreshLeftTime = true;

        // Needs at least two entries: index 0 supplies the single extra icon and index 1 the
        // normal row.
        Bonus_Ex = BONUS[0];
        Bonus_Normal = BONUS[1];

        OpDropCtrl[] Drops_Ex = ServerActivities.Instance.opDropConfigs[Bonus_Ex.dropId];
        // Only the first drop of the extra entry is shown.
        Item_Ex.Insert(GetIcon(Drops_Ex[0]), Drops_Ex[0].count);

        OpDropCtrl[] Drops_Normal = ServerActivities.Instance.opDropConfigs[Bonus_Normal.dropId];

        // Slots with an index at or past Drops_Normal.Length stay hidden from ClearUI.
        for (int i = 0; i < Drops_Normal.Length; i++)
        {
            Item_Normal[i].Insert(GetIcon(Drops_Normal[i]),Drops_Normal[i].count);
        }
    }

    void ClearUI()
    {
        Item_Ex.Clear();

        for (int i = 0; i < Item_Normal.Length; i++)
        {
            Item_Normal[i].Clear();
        }
    }

    /// <summary>
    /// Cards and card chips use the pet icon, equipment and equipment chips use the equipment icon,
    /// and gold uses a fixed "gold" asset. Items use the item icon. Any other drop type returns
    /// null.
    /// </summary>
    Texture GetIcon(OpDropCtrl drops)
    {
        Texture Icon = null;

        switch ((DropType)drops.dropType)
        {
            case DropType.CARD:
                Icon = HxSingleton<HxIO>.Ins.LoadPetIcon(ClientCardData.Instance.GetClientCardCtrl(drops.dropId).icon);
                break;
            case DropType.CardChip:
                Icon = HxSingleton<HxIO>.Ins.LoadPetIcon(ClientCardData.Instance.GetClientCardCtrl(drops.dropId).icon);
                break;
            case DropType.EQUIP:
                Icon = HxSingleton<HxIO>.Ins.LoadEquip(ClientEquipment.Instance.GetEquipCtrl(drops.dropId).icon);
                break;
            case DropType.EquipmentChip:
                Icon = HxSingleton<HxIO>.Ins.LoadEquip(ClientEquipment.Instance.GetEquipCtrl(drops.dropId).icon);
                break;
            case DropType.GOLD:
                Icon = HxSingleton<HxIO>.Ins.LoadOther("gold");
                break;
            case DropType.ITEM:
                Icon = HxSingleton<HxIO>.Ins.LoadItem(ClientItemData.Instance.GetClientItemCtrl(drops.dropId).icon);
                break;
        }

        return Icon;
    }
}
