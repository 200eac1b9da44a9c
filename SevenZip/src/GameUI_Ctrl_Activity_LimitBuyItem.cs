/*
 * Shows one group-buy reward tier. Init sets the claim buttons from the tier's state and fills the
 * reward slots from the tier's drop configuration; HaveGet later updates only the buttons.
 */
using UnityEngine;

public class GameUI_Ctrl_Activity_LimitBuyItem : MonoBehaviour
{
	public UILabel mCount;

	public GameObject mGet;

	public GameObject mHaveGet;

	public UISprite mGetBg;

	public GameUI_Ctrl_AwardChargeItem[] items;

	public int mIndex;

	private GroupBuyCtrl mData;

	public void Init(GroupBuyCtrl data)
	{
		mData = data;
		mCount.text = data.count.ToString();
		// -1 shows the claimed marker; 0 and 1 both show the get button and differ only in its
		// background sprite; any other value leaves the objects as they were.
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
		// Looks up the tier's rewards by dropId; slots past the number of drops are hidden by the
		// last loop.
		OpDropCtrl[] drops = ServerActivities.Instance.opDropConfigs[mData.dropId];
		for (int i = 0; i < items.Length; i++)
		{
			items[i].gameObject.SetActive(true);
		}
		for (int j = 0; j < drops.Length; j++)
		{
			if (j < drops.Length)
			{
				items[j].type = (DropType)drops[j].dropType;
				items[j].id = drops[j].dropId;
				items[j].count = drops[j].count;
				items[j].Init();
			}
			else
			{
				items[j].Hide();
			}
		}
		for (int k = drops.Length; k < items.Length; k++)
		{
			items[k].gameObject.SetActive(false);
		}
	}

	public void GetReward()
	{
		// Only a tier in state 1 closes the panel; other states do nothing here.
		if (mData.state == 1)
		{
			GameUI_Ctrl_Activity_LimiBuy.Instance.CloseBox();
		}
	}

	public void HaveGet(GroupBuyCtrl data)
	{
		// Refreshes the buttons only; the reward slots keep what Init set.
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
