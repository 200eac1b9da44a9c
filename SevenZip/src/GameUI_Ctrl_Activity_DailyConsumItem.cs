/*
 * Renders one daily-spending reward row. It shows today's spend against the row's threshold, sets
 * the claim button from data.state, and fills reward slots from the drop configuration. HaveGet
 * applies only the button state again from fresh data.
 */
using UnityEngine;

public class GameUI_Ctrl_Activity_DailyConsumItem : MonoBehaviour
{
    public UILabel mRefCount;

    public GameObject mGet;

    public GameObject mHaveGet;

    public GameObject mGetBg;

    public GameObject mGetBg_Grey;

    public GameUI_Ctrl_AwardChargeItem[] items;

    /// <summary>
    /// Last data applied; GetReward checks its state.
    /// </summary>
    private DailyCostCtrl mData;

    /// <summary>
    /// Position in the panel's row list, set by the panel before Init.
    /// </summary>
    public int mIndex = 0;


    public void Init(DailyCostCtrl data)
    {
        mData = data;
        int nowCount = GameActivities.Instance.dailyCostNowCount;
        // Below the threshold the current amount is red, e.g. 300 of 500 gives
        // "[ff0000]300[-]/500"; 500 of 500 gives "500/500".
        if(nowCount < data.count)
            mRefCount.text =  "[ff0000]" + nowCount.ToString() + "[-]/" + data.count.ToString();
        else
            mRefCount.text = nowCount.ToString() + "/" + data.count.ToString();

        // -1 shows the claimed mark, 0 the grey button, 1 the active button; any other value
        // leaves visibility unchanged.
        switch (data.state)
        {
            case -1:
                mHaveGet.SetActive(true);
                mGet.SetActive(false);
                break;
            case 0:
                mHaveGet.SetActive(false);
                mGet.SetActive(true);
                mGetBg_Grey.SetActive(true);
                mGetBg.SetActive(false);

                break;
            case 1:
                mHaveGet.SetActive(false);
                mGet.SetActive(true);
                mGetBg_Grey.SetActive(false);
                mGetBg.SetActive(true);

                break;
        }
        // Slot i shows drop i of the configuration for this row's dropId.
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
        // Slots past the drop count are switched off, e.g. 2 drops with 4 slots hides slots 2 and
        // 3.
        for (int i = drops.Length; i < items.Length; i++)
        {
            items[i].gameObject.SetActive(false);
        }
    }
    public void GetReward()
    {
        // Only a claimable row records its index on the panel; other states do nothing.
        if (mData.state == 1)
        {
            GameUI_Ctrl_Activity_DailyConsum.Instance.NowGetIndex = mIndex;
        }
    }
    /// <summary>
    /// Leaves the count label and reward slots as they were.
    /// </summary>
    public void HaveGet(DailyCostCtrl data)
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
                mGetBg_Grey.SetActive(true);
                mGetBg.SetActive(false);

                break;
            case 1:
                mHaveGet.SetActive(false);
                mGet.SetActive(true);
                mGetBg_Grey.SetActive(false);
                mGetBg.SetActive(true);

                break;
        }
    }
}
