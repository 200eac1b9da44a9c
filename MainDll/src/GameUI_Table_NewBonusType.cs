/*
 * One reward table in the bonus ranking page. It has up to three normal reward icons, from the
 * Bonus1 to Bonus3 children, and an optional extra icon from ExBonus. Missing children are
 * skipped, so BonusNormal may hold fewer than three icons and BonusEx may stay null. Insert looks
 * up each config's dropId in ServerNewActivity.opDropConfigs and fills the icons with the textures
 * from GetIcon and the drop counts. Clear empties whatever icons exist.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUI_Table_NewBonusType : GameUIbase
{
    #region

    /// <summary>
    /// Holds only the normal icons whose child objects were found, in the order Bonus1 to Bonus3.
    /// </summary>
    public GameUI_Icon_NewBonusItem[] BonusNormal;
    /// <summary>
    /// Stays null when the layout has no ExBonus child. Clear and Insert check for this.
    /// </summary>
    public GameUI_Icon_NewBonusItem BonusEx;

    #endregion

    private static GameObject mself = null;

    #region 装配NGUI
    public Transform Bonus1Transform
    {
        get
        {
            return uicompent.GetTransform("Bonus1");
        }
    }

    public Transform Bonus2Transform
    {
        get
        {
            return uicompent.GetTransform("Bonus2");
        }
    }

    public Transform Bonus3Transform
    {
        get
        {
            return uicompent.GetTransform("Bonus3");
        }
    }

    public Transform ExBonusTransform
    {
        get
        {
            return uicompent.GetTransform("ExBonus");
        }
    }
    #endregion

    public override void InitUI(GameObject obj)
    {
        mself = obj;
        base.InitUI(obj);
        initda();
    }

    /// <summary>
    /// Each child is checked for null, so one table class serves layouts with or without some
    /// slots.
    /// </summary>
    public void initda()
    {
        List<GameUI_Icon_NewBonusItem> list = new List<GameUI_Icon_NewBonusItem>();
        if (Bonus1Transform != null)
        {
            GameUI_Icon_NewBonusItem item = new GameUI_Icon_NewBonusItem();
            item.InitUI(Bonus1Transform.gameObject);
            list.Add(item);
        }

        if (Bonus2Transform != null)
        {
            GameUI_Icon_NewBonusItem item = new GameUI_Icon_NewBonusItem();
            item.InitUI(Bonus2Transform.gameObject);
            list.Add(item);
        }

        if (Bonus3Transform != null)
        {
            GameUI_Icon_NewBonusItem item = new GameUI_Icon_NewBonusItem();
            item.InitUI(Bonus3Transform.gameObject);
            list.Add(item);
        }

        if (ExBonusTransform != null)
        {
            BonusEx = new GameUI_Icon_NewBonusItem();
            BonusEx.InitUI(ExBonusTransform.gameObject);
        }

        BonusNormal = list.ToArray();
    }

    /// <summary>
    /// Clear skips a missing extra icon and clears each normal icon that exists.
    /// </summary>
    public void Clear()
    {
        if(BonusEx!=null)
            BonusEx.Clear();
        for (int i = 0; i < BonusNormal.Length; i++)
        {
            BonusNormal[i].Clear();
        }
    }

    /// <summary>
    /// Bonus_Ex is read only when this table has an extra icon. Otherwise only the normal drops are
    /// shown.
    /// </summary>
    public void Insert(OpNewLotteryConfigs Bonus_Ex, OpNewLotteryConfigs Bonus_Normal)
    {
        if (BonusEx != null)
        {
            List<OpNewDropCtrl> drops_Ex = ServerNewActivity.Instance.opDropConfigs[Bonus_Ex.dropId];
            Debug.Log("DropEXCount:" + drops_Ex.Count);
            // Only the first drop of the extra entry is displayed.
            BonusEx.Insert(GetIcon(drops_Ex[0]), drops_Ex[0].count);
        }

        List<OpNewDropCtrl> drops = ServerNewActivity.Instance.opDropConfigs[Bonus_Normal.dropId];
        Debug.Log("DropNormalCount:" + drops.Count);
        // Drops fill the normal icons in order, one drop per icon.
        for (int i = 0; i < drops.Count; i++)
        {
            BonusNormal[i].Insert(GetIcon(drops[i]), drops[i].count);
        }
    }

    /// <summary>
    /// Chooses the icon by drop type. Cards and card chips use the card's pet icon, and equipment
    /// and its chips use the equipment icon. Gold loads the fixed "gold" asset and items use the
    /// item icon. Crystal, and any unlisted type, yields null.
    /// </summary>
    private Texture GetIcon(OpNewDropCtrl drops)
    {
        Texture _texture = null;
        Debug.Log((DropType)drops.dropType);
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
