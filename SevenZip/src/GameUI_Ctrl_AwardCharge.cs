/*
 * Fills one charge-tier row: up to three reward slots from the tier's drop config, the required
 * money, and a button state chosen by comparing the tier's index with the current tier nowIndex.
 */
using UnityEngine;

public class GameUI_Ctrl_AwardCharge : MonoBehaviour
{
    public GameAwardChargeCtrl chargeCtrl;
    public GameObject btn_award;
    public GameObject btn_CantAward;

    /// <summary>
    /// 需要的钻石
    /// </summary>
    public UILabel needMoney;
    public UISprite tag;
    public int nowIndex;
    public GameUI_Ctrl_AwardChargeItem[] items;

    public void Init()
    {
        // The drop list is found by the tier's dropId. Entries after the third are not shown,
        // unused slots are hidden, and items needs at least three elements.
        OpDropCtrl[] tmp = ServerActivities.Instance.opDropConfigs[chargeCtrl.dropId];

        for (int i = 0; i < 3; i++)
        {
            if (i < tmp.Length)
            {
                items[i].type = (DropType)tmp[i].dropType;
                items[i].id = tmp[i].dropId;
                items[i].count = tmp[i].count;
                items[i].Init();
            }
            else
            {
                items[i].Hide();
            }
        }

        needMoney.text = chargeCtrl.money.ToString();

        // Example with nowIndex = 1: tier 0 shows only the tag. Tier 1 shows the claim button when
        // canAward is set and the disabled button otherwise. Tiers 2 and above show the disabled
        // button.
        if (chargeCtrl.index == nowIndex)
        {
            if (chargeCtrl.canAward)
            {
                btn_award.SetActive(true);
                tag.enabled = false;
                btn_CantAward.SetActive(false);
            }
            else
            {
                btn_award.SetActive(false);
                tag.enabled = false;
                btn_CantAward.SetActive(true);
            }
        }
        else if (chargeCtrl.index < nowIndex)
        {
            btn_award.SetActive(false);
            tag.enabled = true;
            btn_CantAward.SetActive(false);
        }
        else
        {
            btn_award.SetActive(false);
            tag.enabled = false;
            btn_CantAward.SetActive(true);
        }


    }
}
