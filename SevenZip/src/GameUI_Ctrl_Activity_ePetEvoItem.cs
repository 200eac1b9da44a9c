/*
 * Renders one pet-evolution reward row. The label shows the star value, the claim-button sprite
 * follows the state, and reward slots are filled from the drop configuration. GetReward, when
 * claimable, sends the claim and stores this row's index on the panel; HaveGet then updates only
 * the button.
 */
using UnityEngine;

public class GameUI_Ctrl_Activity_ePetEvoItem : MonoBehaviour
{
    public UILabel mRefCount;

    public GameObject mGet;

    public GameObject mHaveGet;

    public UISprite mGetBg;

    public GameUI_Ctrl_AwardChargeItem[] items;

    private PetEvoCtrl mData;

    /// <summary>
    /// Row position, assigned by the panel before Init.
    /// </summary>
    public int mIndex = 0;


    public void Init(PetEvoCtrl data)
    {
        mData = data;
        // For example, val 4 shows "4 Star".
        mRefCount.text = data.val.ToString() + " Star";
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
        // Hides slots beyond the number of drops.
        for (int i = drops.Length; i < items.Length; i++)
        {
            items[i].gameObject.SetActive(false);
        }
    }
    public void GetReward()
    {
        // Only claimable rows send the request and record their index.
        if (mData.state == 1)
        {
            GameActivities.Instance.GamePetEvo(mData.id);
            GameUI_Ctrl_Activity_ePetEvo.Instance.NowGetIndex = mIndex;
        }
    }
    /// <summary>
    /// Only the button state changes; the label and slots stay as built.
    /// </summary>
    public void HaveGet(PetEvoCtrl data)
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
