/*
 * Fills one cost-tier row: up to three reward slots from the tier's drop config, the required
 * gems, and a button state found by comparing the tier's index with the current tier nowIndex.
 */
using UnityEngine;

public class GameUI_Ctrl_Award : MonoBehaviour
{
    public GameAwardCostCtrl costCtrl;
    public GameObject btn_award;
    public GameObject btn_CantAward;

    /// <summary>
    /// 需要的钻石
    /// </summary>
    public UILabel needGem;
    public UISprite tag;
	//当前显示的奖励数据
    public int nowIndex;
    public GameUI_Ctrl_AwardCostItem[] items;

    public void Init()
    {
        // The drop list comes from the tier's dropId. Only the first three entries fit the slots,
        // slots past the list's end are hidden, and items must hold at least three slots.
        OpDropCtrl[] tmp = ServerActivities.Instance.opDropConfigs[costCtrl.dropId];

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

        needGem.text = costCtrl.gem.ToString();

        // Example with nowIndex = 2: tiers 0 and 1 hide both buttons and show the tag. Tier 2
        // shows the claim button if CanAward holds and the disabled button otherwise. Tier 3 and
        // later show the disabled button.
        if (costCtrl.index == nowIndex)
        {
            if (costCtrl.CanAward)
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
        else if (costCtrl.index < nowIndex)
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
