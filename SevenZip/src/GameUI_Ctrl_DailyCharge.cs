/*
 * Fills one day row of the daily-charge reward: up to three reward slots from dailyCharge.drops,
 * the day number with an English ordinal suffix, and a button state from the haveGet and canGet
 * flags.
 */
using UnityEngine;

public class GameUI_Ctrl_DailyCharge : MonoBehaviour
{
    public GameDailyCharge dailyCharge;
    public GameObject btn_award;
    public GameObject btn_CantAward;
    public UISprite tag;
    public UILabel day;//天数;
    public UILabel daySuffixLbl;//天数的后缀
    public int index; 
    public GameUI_Ctrl_DailyChargeItem[] items;

    private string[] daySuffixArray = { "st", "nd", "rd" };

    public void Init()
    {
        for (int i = 0; i < 3; i++)
        {
            if (i < dailyCharge.drops.Length)
            {
                items[i].type = (DropType)dailyCharge.drops[i].dropType;
                items[i].id = dailyCharge.drops[i].dropId;
                items[i].count = dailyCharge.drops[i].count;
                // The day number and suffix are written inside this branch, so they are set only
                // when the day has at least one drop. index is zero-based, so index 0 shows 1 with
                // st.
                day.text = (this.index + 1).ToString();

                daySuffixLbl.text = GetDaySuffix(index + 1);

                items[i].Init();
            }
            else
            {
                items[i].Hide();
            }
        }

        // haveGet is checked first: a collected day shows the tag whatever canGet says, and canGet
        // only decides between the claim and disabled buttons.
        if (dailyCharge.haveGet)
        {
            btn_award.SetActive(false);
            tag.enabled = true;
            btn_CantAward.SetActive(false);
        }
        else
        {
            if (dailyCharge.canGet)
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
    }

    /// <summary>
    /// Chooses the ordinal suffix. kDay / 10 == 1 covers 10 to 19, so 11, 12 and 13 give th.
    /// Otherwise the last digit decides: 1 gives st, 22 gives nd, 3 gives rd and 24 gives th.
    /// </summary>
    string GetDaySuffix(int kDay)
    {
        if (kDay / 10 == 1)
        {
            return "th";
        }

        int lastDigit = kDay % 10;
        if (lastDigit >= 1 && lastDigit <= 3)
        {
            return daySuffixArray[lastDigit - 1];
        }
        else
        {
            return "th";
        }
    }
}
