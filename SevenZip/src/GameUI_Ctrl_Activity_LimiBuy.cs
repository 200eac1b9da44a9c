/*
 * Drives a group-buy activity panel. InitGameData copies the name, prices, purchase count and
 * reward tiers from GameActivities.Instance into labels, places each tier's box along a bar, sets
 * the progress slider and starts a once-per-second countdown. The child panels for buying, tier
 * rewards and the gift are shown and hidden from here, and they call back through the static
 * Instance set in Awake. The callback methods later refresh either the box sprites or the purchase
 * count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameUI_Ctrl_Activity_LimiBuy : GameUI
{
	/// <summary>
	/// Set in Awake; the tier reward panel calls CloseBox and the buy panel calls CloseBuyItem
	/// through it.
	/// </summary>
	public static GameUI_Ctrl_Activity_LimiBuy Instance;

	public UILabel mActInfo;

	public UILabel mItemName;

	public UILabel mItemInfo;

	public UILabel mPrice;

	public UILabel mCurPrice;

	public UILabel mRestTime;

	public UILabel mBuyCount;

	public UILabel[] mBoxLabel;

	public UISprite[] mBoxSp;

	public GameUI_Ctrl_Activity_LimitBuy_BuyBag mBagItem;

	public GameObject[] mBox;

	public UISlider mBoxSlider;

	public UILabel mBoxBuyCount;

	public GameObject[] mGem;

	public GameUI_Ctrl_Activity_LimitBuy_Gift mGift;

	private List<GroupBuyCtrl> groupBuyList;

	/// <summary>
	/// Purchase count of the third tier, used as the full length of the bar; set in InitGameData
	/// and reused by GetBagCount.
	/// </summary>
	private int maxCount;

	public GameUI_Ctrl_Activity_LimitBuyItem mExReward;

	/// <summary>
	/// Tier index parsed from the clicked box's name in OpenBox.
	/// </summary>
	private int mOpenBoxIndex;

	private void Awake()
	{
		Instance = this;
	}

	public override void Init()
	{
		InitCallBack();
		InitGameData();
	}

	public override void InitCallBack()
	{
	}

	public override void UnitCallBack()
	{
	}

	public override void CloseUI(GameUIType type)
	{
		base.CloseUI(type);
		// CheckTime reschedules itself with Invoke, so the pending call is cancelled by name
		// before the object is destroyed.
		CancelInvoke("CheckTime");
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private void InitGameData()
	{
		mActInfo.text = GameActivities.Instance.groupBuyActivityDesc;
		mItemName.text = GameActivities.Instance.groupBuyName;
		mItemInfo.text = GameActivities.Instance.groupBuyDesc;
		mPrice.text = GameActivities.Instance.groupBuyPrePrice.ToString();
		mCurPrice.text = GameActivities.Instance.groupBuyNowPrice.ToString();
		mBuyCount.text = GameActivities.Instance.groupBuyNowCount.ToString();
		groupBuyList = GameActivities.Instance.groupBuyList;
		// Needs at least three tiers, and the third tier's count is treated as the maximum for
		// positions and the slider.
		maxCount = groupBuyList[2].count;
		for (int i = 0; i < groupBuyList.Count; i++)
		{
			// State -1 picks the _1 sprite variant and any other state picks _0; tier 0 uses
			// box2_, so sprite numbers are offset by two from the index.
			if (groupBuyList[i].state == -1)
			{
				mBoxSp[i].spriteName = "box" + (i + 2) + "_1";
			}
			else
			{
				mBoxSp[i].spriteName = "box" + (i + 2) + "_0";
			}
			mBoxLabel[i].text = groupBuyList[i].count.ToString();
			Vector3 localPosition = mBox[i].transform.localPosition;
			// Maps a count onto -240..240: with maxCount 100, a tier of 50 sits at x 0 and a tier
			// of 100 at x 240.
			localPosition.x = (float)groupBuyList[i].count / (float)maxCount * 480f - 240f;
			mBox[i].transform.localPosition = localPosition;
		}
		mBoxBuyCount.text = mBuyCount.text + "/" + maxCount;
		// Example: 30 bought out of 100 gives a slider value of 0.3.
		float sliderValue = (float)GameActivities.Instance.groupBuyNowCount / (float)maxCount;
		mBoxSlider.sliderValue = sliderValue;
		// Shows the first two mGem objects and hides the last two when the coin type is GEM, and
		// does the reverse otherwise.
		if (GameActivities.Instance.coinType == DropType.GEM)
		{
			mGem[0].SetActive(true);
			mGem[1].SetActive(true);
			mGem[2].SetActive(false);
			mGem[3].SetActive(false);
		}
		else
		{
			mGem[0].SetActive(false);
			mGem[1].SetActive(false);
			mGem[2].SetActive(true);
			mGem[3].SetActive(true);
		}
		CheckTime();
	}

	private void CheckTime()
	{
		TimeSpan groupBuyLeftTime = GameActivities.Instance.groupBuyLeftTime;
		// Days, hours, minutes and seconds, each followed by a localized unit string.
		mRestTime.text = groupBuyLeftTime.Days + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_38) + groupBuyLeftTime.Hours + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_39) + groupBuyLeftTime.Minutes + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_40) + groupBuyLeftTime.Seconds + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_41);
		// Invoke looks the method up by name, so renaming CheckTime stops the one-second refresh.
		Invoke("CheckTime", 1f);
	}

	public void ClickClose()
	{
		CloseUI(GameUIType.NONE);
		if (GameUI_TotalHuoDong.Ins != null)
		{
			GameUI_TotalHuoDong.Ins.Close();
		}
	}

	public void Buy()
	{
		mBagItem.gameObject.SetActive(true);
		mBagItem.Init(GameActivities.Instance.groupBuyNowPrice);
	}

	public void OpenBox(GameObject obj)
	{
		mExReward.gameObject.SetActive(true);
		// Each box GameObject must be named with its tier index, such as 0, 1 or 2, for this parse
		// and the list lookup to succeed.
		mOpenBoxIndex = int.Parse(obj.name);
		// The index is set before Init so the reward panel knows which tier it is showing.
		mExReward.mIndex = mOpenBoxIndex;
		mExReward.Init(groupBuyList[mOpenBoxIndex]);
	}

	public void CloseBox()
	{
		mExReward.gameObject.SetActive(false);
	}

	public void CloseBuyItem()
	{
		mBagItem.gameObject.SetActive(false);
	}

	public void GetRewardCallBack(List<GetItemCtrl> list)
	{
		GameUI_MainManager.uiManager.OpenGetItem(list, base.transform);
		// Re-reads the list but updates only the box sprites; labels and positions keep the values
		// from InitGameData.
		groupBuyList = GameActivities.Instance.groupBuyList;
		for (int i = 0; i < groupBuyList.Count; i++)
		{
			if (groupBuyList[i].state == -1)
			{
				mBoxSp[i].spriteName = "box" + (i + 2) + "_1";
			}
			else
			{
				mBoxSp[i].spriteName = "box" + (i + 2) + "_0";
			}
		}
	}

	public void GetBagCallBack(List<GetItemCtrl> list)
	{
		// The received list is not displayed; the player only gets a localized confirmation
		// message.
		GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_82));
		GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
	}

	public void GetBagCount()
	{
		// Reuses maxCount from InitGameData, so this has to run after Init.
		mBuyCount.text = GameActivities.Instance.groupBuyNowCount.ToString();
		mBoxBuyCount.text = mBuyCount.text + "/" + maxCount;
		float sliderValue = (float)GameActivities.Instance.groupBuyNowCount / (float)maxCount;
		mBoxSlider.sliderValue = sliderValue;
	}

	public void OpenGift()
	{
		mGift.gameObject.SetActive(true);
		mGift.Init();
	}

	public void CloseGift()
	{
		mGift.gameObject.SetActive(false);
	}
}
