/*
 * Shows one reward row: the required count, a claim state and drop icons taken from the drop table
 * entry for the row's dropId. GetReward asks the server for the reward only in state 1 and records
 * the row's index on the parent panel. HaveGet later redraws only the claim state.
 */
using UnityEngine;

public class GameUI_Ctrl_Activity_PerformWonderItem : MonoBehaviour
{
    public UILabel mRefCount;
    public GameObject mGet;
    public GameObject mHaveGet;
    public UISprite mGetBg;
    public GameUI_Ctrl_AwardChargeItem[] items;

    public int mIndex;

    /// <summary>
    /// Kept so that GetReward can read the state and id.
    /// </summary>
    private StoneCtrl mData;

    public void Init(StoneCtrl data)
    {
        mData = data;
        mRefCount.text = data.count.ToString();
        // -1 shows the claimed marker. 0 and 1 show the claim button with sprite Level_1 or
        // Level_2. Other values leave both objects as they were.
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

        // The drop list comes from ServerActivities by dropId. Example: 2 drops and 4 item slots
        // fill slots 0 and 1 and hide slots 2 and 3.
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
        for (int i = drops.Length; i < items.Length; i++)
        {
            items[i].gameObject.SetActive(false);
        }
    }

    public void GetReward()
    {
        // Only state 1 sends a request. States -1 and 0 do nothing on click.
        if (mData.state == 1)
        {
            GameActivities.Instance.GameStoneGold(mData.id);
            // The parent's GetRewardCallBack reads this index to find the row to redraw.
            GameUI_Ctrl_Activity_PerformWonder.Instance.NowGetIndex = mIndex;
        }
    }

    /// <summary>
    /// Replaces the stored entry and redraws the claim state only. The count label and drop icons
    /// stay as Init left them.
    /// </summary>
    public void HaveGet(StoneCtrl data)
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
