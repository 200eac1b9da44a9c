/*
 * Runs a monthly sign-in calendar. Awake registers the sign-in callback, reads today's day and
 * month from the server singleton, and starts a coroutine that fills the cells and then shows the
 * UI. It also saves the starting text of the two tip labels as format templates. Tapping today's
 * cell signs in, shows a VIP tip, or shows the day's reward tip, and tapping any other day shows
 * the reward tip. The VIP charge flow hides this panel until the charge panel closes, using
 * chained handlers that each unsubscribe when they fire.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameUI_DailySign : GameUI
{
	public static GameUI_DailySign Ins;

	public GameObject Root;

	public GameObject root_Info;

	public GameObject root_VipTips;

	public GameObject root_SignTips;

	public UILabel label_VipTip;

	public UILabel label_SignTip;

	public UILabel label_ItemName;

	public UILabel label_ItemDes;

	public UILabel viplabel;

	public UITexture tx_SignItem;

	public Texture tx_Hui;

	public Texture tx_Huang;

	public Texture tx_Choose;

	public List<GameUI_Ctrl_DailySign> item_Sign;

	private int currentDay;

	private int currentMonth;

	private int chooseIndex;

	private string TempVipTipsValue = string.Empty;

	private string TempSignTipsValue = string.Empty;

	public override void CloseUI(GameUIType type)
	{
		// This method only destroys the object; the callback is removed in OnDestroy.
		UnityEngine.Object.Destroy(base.gameObject);
	}

	public override void InitCallBack()
	{
		ServerDailySign.Instance.dailySigninCallBack += new ServerDailySign.DailySigninCallBack(this.HandledailySigninCallBack);
	}

	public override void UnitCallBack()
	{
		ServerDailySign.Instance.dailySigninCallBack -= new ServerDailySign.DailySigninCallBack(this.HandledailySigninCallBack);
	}

	public override void AppearUI()
	{
		this.Root.SetActive(true);
	}

	public override void HideUI()
	{
		this.Root.SetActive(false);
	}

	private void OnDestroy()
	{
		this.UnitCallBack();
		this.tx_Hui = null;
		this.tx_Choose = null;
		this.tx_Huang = null;
		this.tx_SignItem = null;
	}

	private void Awake()
	{
		GameUI_DailySign.Ins = this;
		this.InitCallBack();
		this.Init();
		// The starting text is kept as a string.Format template. It is read here, before any tip
		// is shown, so formatted text never replaces it.
		this.TempVipTipsValue = this.label_VipTip.text;
		this.TempSignTipsValue = this.label_SignTip.text;
	}

	public override void Init()
	{
		this.currentDay = ServerDailySign.Instance.currentDay;
		this.currentMonth = ServerDailySign.Instance.currentMonth;
		this.chooseIndex = this.currentDay;
		base.StartCoroutine(this.LoadSignData());
	}

	private IEnumerator LoadSignData()
	{
		List<ClientDailySignCtrl> list = ClientDailySign.Instance.GetDialySignListData(this.currentMonth);
		int i = 0;
		// Cells past the month's entries are hidden. Yielding after each cell spreads the setup
		// over frames, and the UI is shown only after the last cell.
		while (i < this.item_Sign.Count)
		{
			if (i < list.Count)
			{
				this.item_Sign[i].gameObject.SetActive(true);
				this.item_Sign[i].InitData(list[i], this.currentDay);
			}
			else
			{
				this.item_Sign[i].gameObject.SetActive(false);
			}
			yield return 0;
			i++;
		}
		this.UICtrlShow();
		yield break;
	}

	public void ClickSignUI(int day, bool canSign, bool vipTips)
	{
		this.chooseIndex = day;
		if (day.Equals(this.currentDay))
		{
			if (canSign)
			{
				ServerDailySign.Instance.DailySignin();
			}
			else if (vipTips)
			{
				// Day 5 passes 4 to the lookup, and a day below 1 is passed unchanged.
				int vipLevel = (this.currentDay < 1) ? this.currentDay : (this.currentDay - 1);
				this.DisplayVipTips(ClientDailySign.Instance.GetDialySignData(this.currentMonth, vipLevel).vipLevel);
			}
			else
			{
				this.DisplaySignTipsUI(day);
			}
		}
		else
		{
			this.DisplaySignTipsUI(day);
		}
	}

	private void HandledailySigninCallBack(List<GetItemCtrl> ctrl)
	{
		GameUI_MainManager.uiManager.OpenGetItem(ctrl, base.transform.GetChild(0));
		// currentDay counts from 1, so day 5 marks cell 4.
		this.item_Sign[this.currentDay - 1].SetCurrentDaySign();
	}

	/// <summary>
	/// Maps a state code to a cell background: 1 gives tx_Hui, 0 gives tx_Huang, and any other
	/// value gives tx_Choose.
	/// </summary>
	public Texture GetSignBGTx(int index)
	{
		if (index == 1)
		{
			return this.tx_Hui;
		}
		if (index == 0)
		{
			return this.tx_Huang;
		}
		return this.tx_Choose;
	}

	private void ClickClose()
	{
		this.CloseUI(GameUIType.NONE);
		// This also closes the enclosing activity panel when one is open.
		if (GameUI_TotalHuoDong.Ins != null)
		{
			GameUI_TotalHuoDong.Ins.Close();
		}
	}

	private void ClickDisplayInfoUI()
	{
		this.root_Info.SetActive(true);
		if (PELTERIA_Helper.GetVipLock())
		{
			this.viplabel.gameObject.SetActive(true);
		}
		else
		{
			this.viplabel.gameObject.SetActive(false);
		}
	}

	private void ClickHideInfoUI()
	{
		this.root_Info.SetActive(false);
	}

	private void ClickHideVIPInfoUI()
	{
		this.root_VipTips.SetActive(false);
	}

	private void DisplayVipTips(int nextVipLevel)
	{
		// When the VIP lock check returns false, the tip is not shown.
		if (PELTERIA_Helper.GetVipLock())
		{
			this.label_VipTip.text = string.Format(this.TempVipTipsValue, nextVipLevel);
			this.root_VipTips.SetActive(true);
		}
	}

	private void HideVipTips()
	{
		this.root_VipTips.SetActive(false);
	}

	private void DisplaySignTipsUI(int day)
	{
		// Days count from 1, so day must be between 1 and the number of cells.
		int index = day - 1;
		this.tx_SignItem.mainTexture = this.item_Sign[index].tx_Drop.mainTexture;
		this.label_SignTip.text = string.Format(this.TempSignTipsValue, day);
		this.label_ItemName.text = this.item_Sign[index].GetItemName;
		this.label_ItemDes.text = this.item_Sign[index].GetItemDes;
		this.root_SignTips.SetActive(true);
	}

	private void HideSignTipsUI()
	{
		this.root_SignTips.SetActive(false);
	}

	private void ClickVipPayOK()
	{
		this.HideVipTips();
		Game_Con_ChargeDialog.Ins.InstanceUIObj();
		// Both dialog handlers are added together, and each one removes both, so whichever fires
		// first leaves neither subscribed. Only OK goes on to hide this panel and wait for the
		// charge panel to close.
		GameUI_CallBack.Instance.gameChargeDialogOkCallBack += new GameUI_CallBack.GameChargeDialogOkCallBack(this.HandlegameChargeDialogOkCallBack);
		GameUI_CallBack.Instance.gameChargeDialogCloseCallBack += new GameUI_CallBack.GameChargeDialogCancelCallBack(this.HandlegameChargeDialogCloseCallBack);
	}

	private void HandlegameChargeDialogCloseCallBack()
	{
		GameUI_CallBack.Instance.gameChargeDialogOkCallBack -= new GameUI_CallBack.GameChargeDialogOkCallBack(this.HandlegameChargeDialogOkCallBack);
		GameUI_CallBack.Instance.gameChargeDialogCloseCallBack -= new GameUI_CallBack.GameChargeDialogCancelCallBack(this.HandlegameChargeDialogCloseCallBack);
	}

	private void HandlegameChargeDialogOkCallBack()
	{
		GameUI_CallBack.Instance.gameChargeDialogOkCallBack -= new GameUI_CallBack.GameChargeDialogOkCallBack(this.HandlegameChargeDialogOkCallBack);
		GameUI_CallBack.Instance.gameChargeDialogCloseCallBack -= new GameUI_CallBack.GameChargeDialogCancelCallBack(this.HandlegameChargeDialogCloseCallBack);
		this.HideUI();
		GameUI_CallBack.Instance.gameChargePanelCloseCallback += new GameUI_CallBack.GameChargePanelCloseCallback(this.HandlegameChargePanelCloseCallback);
	}

	private void HandlegameChargePanelCloseCallback()
	{
		GameUI_CallBack.Instance.gameChargePanelCloseCallback -= new GameUI_CallBack.GameChargePanelCloseCallback(this.HandlegameChargePanelCloseCallback);
		// Shows Root again after it was hidden in the OK handler.
		this.AppearUI();
	}
}
