/*
 * One row of the stone combine activity. Init shows the required level, sets the claim buttons
 * from the state and fills the reward slots from the row's drop configuration; HaveGet later
 * refreshes only the buttons.
 */
using UnityEngine;

public class GameUI_Ctrl_Activity_PreciousLvUpItem : MonoBehaviour
{
	public UILabel mRefCount;

	public GameObject mGet;

	public GameObject mHaveGet;

	public GameObject mGetBg;

	public GameObject mGetBg_Grey;

	public GameUI_Ctrl_AwardChargeItem[] items;

	public int mIndex;

	private StoneCombineCtrl mData;

	public void Init(StoneCombineCtrl data)
	{
		mData = data;
		mRefCount.text = data.val.ToString() + " Level";
		// -1 shows the claimed marker; 0 shows the grey get background and 1 the normal one; any
		// other state leaves the objects untouched.
		switch (data.state)
		{
		case -1:
			mHaveGet.SetActive(true);
			mGet.SetActive(false);
			break;
		case 0:
			mHaveGet.SetActive(false);
			mGet.SetActive(true);
			mGetBg.SetActive(false);
			mGetBg_Grey.SetActive(true);
			break;
		case 1:
			mHaveGet.SetActive(false);
			mGet.SetActive(true);
			mGetBg.SetActive(true);
			mGetBg_Grey.SetActive(false);
			break;
		}
		// Unlike the group-buy tier, slots are not re-activated first; only the slots past the
		// drop count are hidden.
		OpDropCtrl[] dropConfigs = ServerActivities.Instance.opDropConfigs[mData.dropId];
		for (int i = 0; i < dropConfigs.Length; i++)
		{
			if (i < dropConfigs.Length)
			{
				items[i].type = (DropType)dropConfigs[i].dropType;
				items[i].id = dropConfigs[i].dropId;
				items[i].count = dropConfigs[i].count;
				items[i].Init();
			}
			else
			{
				items[i].Hide();
			}
		}
		for (int j = dropConfigs.Length; j < items.Length; j++)
		{
			items[j].gameObject.SetActive(false);
		}
	}

	public void GetReward()
	{
		// Records this row in the panel only when it is claimable, so GetRewardCallBack refreshes
		// this row.
		if (mData.state == 1)
		{
			GameUI_Ctrl_Activity_PreciousLvUp.Instance.NowGetIndex = mIndex;
		}
	}

	public void HaveGet(StoneCombineCtrl data)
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
			mGetBg.SetActive(false);
			mGetBg_Grey.SetActive(true);
			break;
		case 1:
			mHaveGet.SetActive(false);
			mGet.SetActive(true);
			mGetBg.SetActive(true);
			mGetBg_Grey.SetActive(false);
			break;
		}
	}
}
