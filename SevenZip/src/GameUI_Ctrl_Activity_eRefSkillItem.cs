/*
 * Renders one skill-refresh reward row. It shows the required refresh count, sets the claim-button
 * sprite from the state, and fills reward slots from the drop configuration. For claimable rows,
 * GetReward sends the claim and stores this row's index on the panel; HaveGet later updates only
 * the button.
 */
using UnityEngine;

public class GameUI_Ctrl_Activity_eRefSkillItem : MonoBehaviour
{
    public UILabel mRefCount;

    public GameObject mGet;

    public GameObject mHaveGet;

    public UISprite mGetBg;

    public GameUI_Ctrl_AwardChargeItem[] items;

    /// <summary>
    /// Last data applied; GetReward reads its state and id.
    /// </summary>
    private SkillRefCtrl mData;

    public int mIndex = 0;


    public void Init(SkillRefCtrl data)
    {
        mData = data;
        // Singular only for exactly 1: count 1 gives "1time", count 3 gives "3times", with no
        // space.
        string timeS = data.count == 1 ? "time" : "times";
        mRefCount.text = data.count.ToString() + timeS;
        // -1 shows the claimed mark; 0 uses sprite Level_1 and 1 uses Level_2.
        switch (data.state)
        {
            case -1:
                mHaveGet.SetActive(true);
                mGet.SetActive(false);
                break;
            case 0:
                mHaveGet.SetActive(false);
                mGet.SetActive(true);
                mGetBg.spriteName = "Level_1";

                break;
            case 1:
                mHaveGet.SetActive(false);
                mGet.SetActive(true);
                mGetBg.spriteName = "Level_2";

                break;
        }
        // Slot i shows drop i for this row's dropId.
        OpDropCtrl[] drops = ServerActivities.Instance.opDropConfigs[mData.dropId];
        for (int i = 0; i < drops.Length; i++)
        {
            if (i < drops.Length)
            {
                items[i].type = (DropType)drops[i].dropType;
                items[i].id = drops[i].dropId;
                items[i].count = drops[i].count;
                items[i].Init();
            }
            else
            {
                items[i].Hide();
            }
        }
        // Turns off slots beyond the drop count.
        for (int i = drops.Length; i < items.Length; i++)
        {
            items[i].gameObject.SetActive(false);
        }
    }
    public void GetReward()
    {
        // Only claimable rows send the request and record mIndex.
        if (mData.state == 1)
        {
            GameActivities.Instance.GameSkillFresh(mData.id);
            GameUI_Ctrl_Activity_eRefSkill.Instance.NowGetIndex = mIndex;
        }
    }
    /// <summary>
    /// Leaves the label and reward slots unchanged.
    /// </summary>
    public void HaveGet(SkillRefCtrl data)
    {
        mData = data;

        switch (data.state)
        {
            case -1:
                mHaveGet.SetActive(true);
                mGet.SetActive(false);
                break;
            case 0:
                mHaveGet.SetActive(false);
                mGet.SetActive(true);
                mGetBg.spriteName = "Level_1";

                break;
            case 1:
                mHaveGet.SetActive(false);
                mGet.SetActive(true);
                mGetBg.spriteName = "Level_2";

                break;
        }
    }
}
