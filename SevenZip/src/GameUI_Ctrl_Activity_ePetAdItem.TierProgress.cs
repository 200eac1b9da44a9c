/*
 * Renders one pet-advancement reward row. It shows progress against a target, picks the
 * claim-button sprite from the state, and fills reward slots from the drop configuration. For a
 * claimable row, GetReward sends the claim through GameActivities and stores this row's index on
 * the panel. The panel's callback then calls HaveGet, which recomputes progress from the
 * activity-wide total.
 */
using UnityEngine;

public class GameUI_Ctrl_Activity_ePetAdItem : MonoBehaviour
{
    public UILabel mRefCount;

    public GameObject mGet;

    public GameObject mHaveGet;

    public UISprite mGetBg;

    public GameUI_Ctrl_AwardChargeItem[] items;

    /// <summary>
    /// Last data applied; GetReward reads its state and id.
    /// </summary>
    private PetAdvCtrl mData;

    /// <summary>
    /// Row position, set by the panel before Init.
    /// </summary>
    public int mIndex = 0;


    public void Init(PetAdvCtrl data)
    {
        mData = data;
        // Red below target, e.g. count 3 of 5 gives "[ff0000]3[-]/5"; otherwise plain "5/5".
        mRefCount.text = data.count < data.totalCount ?  "[ff0000]" + data.count.ToString()  + "[-]/"  +  data.totalCount.ToString() : data.count.ToString()  +"/" +  data.totalCount.ToString();

        // One sprite is swapped between Level_1 (not yet claimable) and Level_2 (claimable); -1
        // shows the claimed mark.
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
        // Turns off slots beyond the number of drops.
        for (int i = drops.Length; i < items.Length; i++)
        {
            items[i].gameObject.SetActive(false);
        }
    }
    public void GetReward()
    {
        // Only claimable rows send the request and store mIndex, so GetRewardCallBack knows which
        // row to refresh.
        if (mData.state == 1)
        {
            GameActivities.Instance.GamePetAdv(mData.id);
            GameUI_Ctrl_Activity_ePetAdvance.Instance.NowGetIndex = mIndex;
        }
    }
    public void HaveGet(PetAdvCtrl data)
    {
        mData = data;

        // Progress here comes from the activity-wide total, not from data.count as in Init.
        int totalCount = GameActivities.Instance.petAdvTotalCount;
        mRefCount.text = totalCount < mData.totalCount ? "[ff0000]" + totalCount.ToString() + "[-]/" + data.totalCount.ToString() : totalCount.ToString() + "/" + data.totalCount.ToString();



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
