/*
 * Displays one pet advancement reward row with its class threshold, claim state and drop icons.
 * GetReward sends a claim request only in state 1 and hands the row index to
 * GameUI_Ctrl_Activity_ePetAdvance.Instance. HaveGet refreshes the claim state afterwards.
 */
using UnityEngine;

public class GameUI_Ctrl_Activity_ePetAdItem : MonoBehaviour
{
    public UILabel mRefCount;
    public GameObject mGet;
    public GameObject mHaveGet;
    public UISprite mGetBg;
    public GameUI_Ctrl_AwardChargeItem[] items;

    public int mIndex;

    /// <summary>
    /// Kept so that GetReward can check the state and send the id.
    /// </summary>
    private PetAdvCtrl mData;

    public void Init(PetAdvCtrl data)
    {
        mData = data;
        // Example: a val of 4 shows "4 Class".
        mRefCount.text = data.val.ToString() + " Class";
        // -1 shows the claimed marker. 0 and 1 show the claim button with Level_1 or Level_2.
        // Other values leave the objects unchanged.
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

        // Drops come from the table entry for dropId. Example: 1 drop and 3 slots fill slot 0 and
        // deactivate slots 1 and 2.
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
        // Only state 1 sends a request; other states ignore the click.
        if (mData.state == 1)
        {
            GameActivities.Instance.GamePetAdv(mData.id);
            // Tells the parent panel which row sent the request.
            GameUI_Ctrl_Activity_ePetAdvance.Instance.NowGetIndex = mIndex;
        }
    }

    /// <summary>
    /// Updates the stored entry and the claim state. The count label and icons keep the values Init
    /// gave them.
    /// </summary>
    public void HaveGet(PetAdvCtrl data)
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
