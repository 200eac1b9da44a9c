/*
 * Inventory window. Awake and Open run Init, which registers callbacks again, plays the animation,
 * fills itemManager and shows the item count. UseItem walks the selected item through a chain of
 * cases. A gift id opens the best-gift window and hides the bag until it closes. Certain fun
 * markers or one item id show a notice. A box without its key opens fast-buy. A key uses an item
 * read from its fun table, and any other item is used directly. UseItemCallBack shows the result,
 * restores the selection and refreshes. Close clears references and destroys the window.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameUI_ItemBag : GameUI
{
	public static GameUI_ItemBag Ins = null;

	public GameUI_Ctrl_ItemManager itemManager;

	public GameObject mainRoot;

	public UILabel nowCount;

	private void Awake()
	{
		Ins = this;
		Init();
	}

	/// <summary>
	/// Nulls each cached icon and then empties the cache; Close destroys the window right after
	/// this.
	/// </summary>
	public void Clear()
	{
		itemManager.Clear();
		mainRoot = null;
		nowCount = null;
		for (int i = 0; i < HxSingleton<HxIO>.Ins.ICON.Count; i++)
		{
			HxSingleton<HxIO>.Ins.ICON[i] = null;
		}
		HxSingleton<HxIO>.Ins.ICON.Clear();
	}

	public override void CloseUI(GameUIType type)
	{
		Close();
	}

	public void Open()
	{
		mainRoot.SetActive(true);
		Init();
		GameUI_MainManager.uiManager.MainMenuHide();
	}

	public void Close()
	{
		Clear();
		Object.Destroy(base.gameObject);
	}

	public override void Init()
	{
		// Init runs on every Open, so these handlers are removed before being added again on each call.
		InitCallBack();
		PlayerUIAnimation();
		itemManager.Init();
		nowCount.text = GameItemData.Instance.datas.Count.ToString() + "/" + GameItemData.Instance.nowOpenCount.ToString();
	}

	public void InitCallBack()
	{
		// Removing first means repeated Init calls leave exactly one subscription per handler.
		UnitCallBack();
		GameItemData.Instance.gameUseItemOKCallBack += UseItemCallBack;
		// A confirmed charge dialog hides the bag, and closing the charge panel shows it again.
		GameUI_CallBack.Instance.gameChargeDialogOkCallBack += HideUI;
		GameUI_CallBack.Instance.gameChargePanelCloseCallback += AppearUI;
	}

	public override void UnitCallBack()
	{
		GameItemData.Instance.gameUseItemOKCallBack -= UseItemCallBack;
		GameUI_CallBack.Instance.gameChargeDialogOkCallBack -= HideUI;
		GameUI_CallBack.Instance.gameChargePanelCloseCallback -= AppearUI;
	}

	public void UseItem()
	{
		if (itemManager.nowItem != null)
		{
			// Contains matches any item id that includes this substring, not just one exact id.
			if (itemManager.nowItem.itemId.Contains("it_jplb"))
			{
				GameUI_Con_BestGift.Ins.InstanceUIObj();
				GameUI_BestGift.Ins.Init(itemManager.nowItem.itemId);
				// CloseBestGiftCallBack removes itself when it runs and shows the bag again.
				GameUI_BestGift.Ins.closeBestGiftCallBack += CloseBestGiftCallBack;
				HideUI();
				itemManager.detail.SetActive(false);
				return;
			}
			Dictionary<string, string[]> funs = ClientItemData.Instance.datas[itemManager.nowItem.itemId].fun;
			// If any fun value array holds either marker, use is blocked with the LANG_203 notice;
			// continue skips entries that are neither.
			foreach (string[] value in funs.Values)
			{
				for (int i = 0; i < value.Length; i++)
				{
					if (!value[i].Equals("nogongneng") && !value[i].Equals("petseed"))
					{
						continue;
					}
					GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_203));
					GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
					itemManager.detail.SetActive(false);
					return;
				}
			}
			if (itemManager.nowItem.itemId.Equals("it_ql002"))
			{
				GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_204));
				GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
				itemManager.detail.SetActive(false);
			}
			else
			{
				// The selected item must still be present in the player's data for it to be used.
				if (itemManager.nowItem == null || !GameItemData.Instance.datas.ContainsKey(itemManager.nowItem.itemId))
				{
					return;
				}
				if (GameItemData.Instance.datas[itemManager.nowItem.itemId].itemType == ItemType.treasure)
				{
					// Each listed box needs its matching key. When none is held, fast-buy opens
					// for that key type and nothing is used.
					switch (itemManager.nowItem.itemId)
					{
					case "it_box005":
						if (GameItemData.Instance.GetItemCount("it_yaoshi001") == 0)
						{
							GameUI_Con_Other_FastBuy.type = ItemUseType.CuprumKey;
							GameUI_Con_Other_FastBuy.Ins.InstanceUIObj();
							return;
						}
						break;
					case "it_box006":
						if (GameItemData.Instance.GetItemCount("it_yaoshi002") == 0)
						{
							GameUI_Con_Other_FastBuy.type = ItemUseType.SilverKey;
							GameUI_Con_Other_FastBuy.Ins.InstanceUIObj();
							return;
						}
						break;
					case "it_box007":
						if (GameItemData.Instance.GetItemCount("it_yaoshi003") == 0)
						{
							GameUI_Con_Other_FastBuy.type = ItemUseType.GoldKey;
							GameUI_Con_Other_FastBuy.Ins.InstanceUIObj();
							return;
						}
						break;
					}
				}
				if (GameItemData.Instance.datas[itemManager.nowItem.itemId].itemType == ItemType.key)
				{
					// For a key, the id sent is element 1 of the fun entry "6", not the key's own
					// id.
					string fun = 6.ToString();
					string itemId = ClientItemData.Instance.datas[itemManager.nowItem.itemId].fun[fun][1];
					GameItemData.Instance.UseItem(itemId);
				}
				else
				{
					GameItemData.Instance.UseItem(itemManager.nowItem.itemId);
				}
			}
		}
	}

	private void CloseBestGiftCallBack()
	{
		GameUI_BestGift.Ins.closeBestGiftCallBack -= CloseBestGiftCallBack;
		AppearUI();
	}

	public void UseItemCallBack(List<GetItemCtrl> drops, int st, int sp)
	{
		// This count uses the configured bag maximum as its denominator; Init uses nowOpenCount
		// instead.
		nowCount.text = GameItemData.Instance.datas.Count.ToString() + "/" + ClientBaseConfig.Instance.data.item_bag_max_count.ToString();
		if (drops.Count != 0)
		{
			GameUI_MainManager.uiManager.OpenGetItem(drops, base.transform);
		}
		// The id is saved before the refresh so the selection can be restored afterwards.
		string itemId = itemManager.nowItem.itemId;
		// st is checked first, so only one message shows; st = 5 gives LANG_205 + "5" + LANG_206.
		if (st != 0)
		{
			string stPrefix = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_205);
			string stSuffix = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_206);
			string stMessage = stPrefix + st + stSuffix;
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, stMessage);
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
		}
		else if (sp != 0)
		{
			string spPrefix = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_205);
			string spSuffix = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_207);
			string spMessage = spPrefix + sp + spSuffix;
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, spMessage);
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
		}
		// Selection is restored only if the item is still held, for example when it was not used
		// up.
		if (itemManager.nowItem != null && GameItemData.Instance.datas.ContainsKey(itemManager.nowItem.itemId))
		{
			itemManager.nowItem.Init();
			itemManager.SetChooseItem(itemId);
		}
		itemManager.Refreash();
		itemManager.detail.SetActive(false);
	}

	public override void AppearUI()
	{
		// Showing and hiding toggle only the first child; the object and its callbacks stay alive.
		base.gameObject.transform.GetChild(0).gameObject.SetActive(true);
	}

	public override void HideUI()
	{
		base.gameObject.transform.GetChild(0).gameObject.SetActive(false);
	}
}
