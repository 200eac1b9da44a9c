/*
 * Shows the guild-boss result panel from the reward that GameGuild already holds in
 * mGuilBossHitReward. Gold, contribution and score go into three labels. The first drop entry, if
 * any, is drawn as a single item with icon, background, count and name. Open only fills and shows
 * the panel; Close hides it and loads the scene that follows the fight.
 */
using UnityEngine;

public class BossResult : HxSingleMono<BossResult>
{
    public GameObject ResultTable;
    public UILabel LB_Gold;             //物品表格-金幣
    public UILabel LB_Contribute;       //介面可用Label做對照
    public UILabel LB_ScoreHp;
    public BoxCollider COVER;
    
    // Item -----------
    public UITexture mItem_bg = null;
    public UITexture mItem_icon = null;
    public UILabel mItem_name = null;
    public UILabel mItem_num = null;
    public GameObject mItem = null;

    /// <summary>
    /// When mGuilBossHitReward is null, the labels keep whatever text they had and the item slot is
    /// hidden.
    /// </summary>
    public void Open()
    {
        //接GuildBoss掉落
        GameGuildBossHitreward mGBHitReward = GameGuild.Instance.mGuilBossHitReward;
        if (mGBHitReward != null)
        {
            LB_Gold.text = mGBHitReward.reward.gold.ToString();
            LB_Contribute.text = mGBHitReward.reward.contribution.ToString();
            LB_ScoreHp.text = (mGBHitReward.score).ToString();
        }

        if (mGBHitReward != null && mGBHitReward.reward.drop.Count != 0)
        {            
            // Only drop[0] is displayed, and further entries are ignored. The numeric type is cast
            // straight to DropType; a value with no case below leaves the item widgets as they
            // were.
            DropCtrl Item = mGBHitReward.reward.drop[0];
            DropType DT = (DropType)Item.type;
            switch (DT)
            {
                #region 獎掉落物品品質更新規則
                case DropType.CARD:
                    ClientCardCtrl Card = ClientCardData.Instance.GetClientCardCtrl(Item.id);
                    mItem_icon.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(Card.icon);
                    // The background is looked up by a name built from the card's quality, so
                    // quality 3 loads "Q_Lv3".
                    mItem_bg.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon("Q_Lv" + Card.quality);
                    mItem_bg.transform.localScale = new Vector3(110, 110);
                    mItem_num.text = "X" + Item.count.ToString();
                    mItem_name.text = Card.name;
                    break;
                case DropType.CardChip:
                    ClientCardCtrl CardChip = ClientCardData.Instance.GetClientCardCtrl(Item.id);
                    mItem_icon.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(CardChip.icon);
                    mItem_bg.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon("Q_Lv" + CardChip.quality);
                    mItem_bg.transform.localScale = new Vector3(110, 110);
                    mItem_num.text = "X" + Item.count.ToString();
                    // Chips reuse the card data for the same id and append a localized suffix to
                    // the card's name.
                    mItem_name.text = CardChip.name + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_310);//碎片（190917）
                    break;
                case DropType.EQUIP:
                    ClientEquipmentCtrl Equip = ClientEquipment.Instance.GetEquipCtrl(Item.id);
                    mItem_icon.mainTexture = HxSingleton<HxIO>.Ins.LoadEquip(Equip.icon);
                    // Equipment shows no background: the frame object is hidden rather than
                    // textured and scaled.
                    mItem_bg.gameObject.SetActive(false);
                    mItem_num.text = "X" + Item.count.ToString();
                    mItem_name.text = Equip.name;
                    break;
                case DropType.EquipmentChip:
                    ClientEquipmentCtrl EquipChip = ClientEquipment.Instance.GetEquipCtrl(Item.id);
                    mItem_icon.mainTexture = HxSingleton<HxIO>.Ins.LoadEquip(EquipChip.icon);
                    mItem_bg.gameObject.SetActive(false);
                    mItem_num.text = "X" + Item.count.ToString();
                    mItem_name.text = EquipChip.name + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_310);//碎片（190917）
                    break;
                case DropType.GEM:
                    // Gem and gold use fixed icons and clear the name label, leaving the count as
                    // the only text.
                    mItem_icon.mainTexture = HxSingleton<HxIO>.Ins.LoadOther("gem");
                    mItem_bg.mainTexture = HxSingleton<HxIO>.Ins.LoadItem("bg");
                    mItem_bg.transform.localScale = new Vector3(110, 110);
                    mItem_num.text = "X" + Item.count.ToString();
                    mItem_name.text = string.Empty;
                    break;
                case DropType.GOLD:
                    mItem_icon.mainTexture = HxSingleton<HxIO>.Ins.LoadOther("gold");
                    mItem_bg.mainTexture = HxSingleton<HxIO>.Ins.LoadItem("bg");
                    mItem_bg.transform.localScale = new Vector3(110, 110);
                    mItem_num.text = "X" + Item.count.ToString();
                    mItem_name.text = string.Empty;
                    break;
                case DropType.ITEM:
                    ClientItemCtrl Otem = ClientItemData.Instance.GetClientItemCtrl(Item.id);
                    mItem_icon.mainTexture = HxSingleton<HxIO>.Ins.LoadItem(Otem.icon);
                    mItem_bg.mainTexture = HxSingleton<HxIO>.Ins.LoadItem("bg");
                    // Items scale the frame to 90, where the other textured types use 110.
                    mItem_bg.transform.localScale = new Vector3(90, 90);
                    mItem_num.text = "X" + Item.count.ToString();
                    mItem_name.text = Otem.name;
                    break;
                    #endregion
            }
        }
        else
        {
            mItem.SetActive(false);
        }


        COVER.enabled = true;
        ResultTable.SetActive(true);
    }
    public void Close()
    {
        ResultTable.SetActive(false);
        // Close only hides the table and asks PELTERIA_SceneManager for the return scene; the
        // labels and item widgets are not reset here.
        PELTERIA_SceneManager.Ins.LoadFightGomeBackScene();
    }

}
