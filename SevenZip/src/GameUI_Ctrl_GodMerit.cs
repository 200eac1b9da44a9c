/*
 * Fills one merit-exchange row of a reward list and decides whether its claim button is active.
 * Init reads the stored exchange count, merit price and purchase cap for a row index, then shows
 * the can-get or cannot-get button. InitNextGroupMerit shows the same kind of drop for a locked
 * row, with its level requirement and the button forced to cannot-get. Both take the first drop
 * entry for the row's drop id and set the icon, quality background, name and icon control from it.
 * ClickGetReward sends the exchange for the stored index. RefreshData adds one to the local count
 * and re-checks the button, so calling it once per confirmed exchange keeps the row in step.
 */
using System;
using UnityEngine;

public class GameUI_Ctrl_GodMerit : MonoBehaviour
{
	public GameObject needLevel;

	public GameObject bt_CanGet;

	public GameObject bt_CannotGet;

	public UITexture tx_Drop;

	public UITexture tx_Dropbg;

	public UILabel label_DropName;

	public UILabel label_NeedMerit;

	public UILabel label_NeddLevel;

	public GameUI_Ctrl_Icon iconCtrl;

	/// <summary>
	/// Row index stored by Init. RefreshData uses it to re-read the merit price, and ClickGetReward
	/// uses it as the exchange key.
	/// </summary>
	private int ClinetIndex;

	/// <summary>
	/// Purchase cap from the award row; once CurrentAwardCount reaches it the button stays on
	/// cannot-get.
	/// </summary>
	private int maxAwardCount;

	/// <summary>
	/// Local count of exchanges already made; Init never leaves it below zero.
	/// </summary>
	private int CurrentAwardCount;

	private bool canExchange;

	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	private void OnDestroy()
	{
		this.tx_Drop = null;
		this.tx_Dropbg = null;
	}

	/// <summary>
	/// Init the specified index.
	/// </summary>
	/// <param name="index">Index.</param>
	public void Init(int index)
	{
		this.needLevel.SetActive(false);
		this.ClinetIndex = index;
		// A negative stored count is treated as zero below, so -1 shows the row as never
		// exchanged.
		int meritAwardCount = GameInfect.Instance.GetMeritAwardCount(index);
		ClientInfectMeritAwardCtrl mearitAward = ClientInfectData.Instance.GetMearitAward(index);
		this.maxAwardCount = mearitAward.maxPurchase;
		if (meritAwardCount < 0)
		{
			this.CurrentAwardCount = 0;
		}
		else
		{
			this.CurrentAwardCount = meritAwardCount;
		}
		this.label_NeedMerit.text = "X" + mearitAward.merit.ToString();
		// Both conditions must hold: count below cap and enough merit. With cap 3, count 2, price
		// 50 and merit 60 the row can exchange; with count 3 it cannot, whatever the merit.
		if (this.CurrentAwardCount < this.maxAwardCount)
		{
			if (mearitAward.merit <= GameInfect.Instance.infect_Data.meritCount)
			{
				this.canExchange = true;
			}
			else
			{
				this.canExchange = false;
			}
		}
		else
		{
			this.canExchange = false;
		}
		if (this.canExchange)
		{
			this.bt_CanGet.SetActive(true);
			this.bt_CannotGet.SetActive(false);
		}
		else
		{
			this.bt_CanGet.SetActive(false);
			this.bt_CannotGet.SetActive(true);
		}
		// Only the first entry under the drop id is displayed.
		ClientDropCtrl clientDropCtrl = ClientDropData.Instance.dic[mearitAward.dropId][0];
		InfecDropCtrl infecDropView = ClientDropData.Instance.GetInfecDropView(clientDropCtrl);
		this.tx_Drop.mainTexture = infecDropView.icon;
		if (infecDropView.qualityIcon != null)
		{
			this.tx_Dropbg.mainTexture = infecDropView.qualityIcon;
			// Skill drops put the background at z -6 instead of -4. Init leaves localScale
			// unchanged here, while InitNextGroupMerit also sets it.
			if (infecDropView.type == DropType.SKILL)
			{
				this.tx_Dropbg.transform.localPosition = new Vector3(0f, 0f, -6f);
			}
			else
			{
				this.tx_Dropbg.transform.localPosition = new Vector3(0f, 0f, -4f);
			}
			this.tx_Dropbg.gameObject.SetActive(true);
		}
		else
		{
			this.tx_Dropbg.gameObject.SetActive(false);
		}
		this.label_DropName.text = infecDropView.name + "X" + infecDropView.count.ToString();
		// Chip types share their base type's icon setup: card chips as CARD, equipment chips as
		// EQUIP, skill chips as SKILL. Any other type only disables the icon's collider.
		switch (infecDropView.type)
		{
		case DropType.CARD:
		case DropType.CardChip:
			this.iconCtrl.Init(clientDropCtrl.id, DropType.CARD);
			break;
		case DropType.EQUIP:
		case DropType.EquipmentChip:
			this.iconCtrl.Init(clientDropCtrl.id, DropType.EQUIP);
			break;
		case DropType.ITEM:
			this.iconCtrl.Init(clientDropCtrl.id, DropType.ITEM);
			break;
		case DropType.SKILL:
		case DropType.SkillChip:
			this.iconCtrl.Init(clientDropCtrl.id, DropType.SKILL);
			break;
		default:
			this.iconCtrl.CloseCollider();
			break;
		}
	}

	/// <summary>
	/// Inits the next group merit.
	/// </summary>
	/// <param name="index">Index.</param>
	/// <param name="level">Level.</param>
	public void InitNextGroupMerit(int index, int level)
	{
		// Locked row. No count, cap or ClinetIndex is stored here, so RefreshData and
		// ClickGetReward act on whatever an earlier Init left.
		this.needLevel.SetActive(true);
		this.label_NeddLevel.text = level.ToString();
		this.bt_CanGet.SetActive(false);
		this.bt_CannotGet.SetActive(true);
		ClientInfectMeritAwardCtrl mearitAward = ClientInfectData.Instance.GetMearitAward(index);
		this.label_NeedMerit.text = "X" + mearitAward.merit.ToString();
		ClientDropCtrl clientDropCtrl = ClientDropData.Instance.dic[mearitAward.dropId][0];
		InfecDropCtrl infecDropView = ClientDropData.Instance.GetInfecDropView(clientDropCtrl);
		this.tx_Drop.mainTexture = infecDropView.icon;
		if (infecDropView.qualityIcon != null)
		{
			this.tx_Dropbg.mainTexture = infecDropView.qualityIcon;
			if (infecDropView.type == DropType.SKILL)
			{
				this.tx_Dropbg.transform.localPosition = new Vector3(0f, 0f, -6f);
				// Scale is set along with position: 132 for skills and 120 otherwise.
				this.tx_Dropbg.transform.localScale = new Vector3(132f, 132f, 1f);
			}
			else
			{
				this.tx_Dropbg.transform.localPosition = new Vector3(0f, 0f, -4f);
				this.tx_Dropbg.transform.localScale = new Vector3(120f, 120f, 1f);
			}
			this.tx_Dropbg.gameObject.SetActive(true);
		}
		else
		{
			this.tx_Dropbg.gameObject.SetActive(false);
		}
		this.label_DropName.text = infecDropView.name + "X" + infecDropView.count.ToString();
		switch (infecDropView.type)
		{
		case DropType.CARD:
		case DropType.CardChip:
			this.iconCtrl.Init(clientDropCtrl.id, DropType.CARD);
			break;
		case DropType.EQUIP:
		case DropType.EquipmentChip:
			this.iconCtrl.Init(clientDropCtrl.id, DropType.EQUIP);
			break;
		case DropType.ITEM:
			this.iconCtrl.Init(clientDropCtrl.id, DropType.ITEM);
			break;
		case DropType.SKILL:
		case DropType.SkillChip:
			this.iconCtrl.Init(clientDropCtrl.id, DropType.SKILL);
			break;
		default:
			this.iconCtrl.CloseCollider();
			break;
		}
	}

	/// <summary>
	/// Refreshs the data.
	/// </summary>
	public void RefreshData()
	{
		// Increments first, then re-checks the cap. With cap 3 and count 2, one exchange makes the
		// count 3 and the button switches to cannot-get.
		this.CurrentAwardCount++;
		if (this.CurrentAwardCount < this.maxAwardCount)
		{
			// Merit is read fresh from game data, so spending merit on the exchange can also turn
			// the button off.
			if (ClientInfectData.Instance.GetMearitAward(this.ClinetIndex).merit <= GameInfect.Instance.infect_Data.meritCount)
			{
				this.canExchange = true;
			}
			else
			{
				this.canExchange = false;
			}
		}
		else
		{
			this.canExchange = false;
		}
		if (this.canExchange)
		{
			this.bt_CanGet.SetActive(true);
			this.bt_CannotGet.SetActive(false);
		}
		else
		{
			this.bt_CanGet.SetActive(false);
			this.bt_CannotGet.SetActive(true);
		}
	}

	/// <summary>
	/// Clicks the get reward.
	/// </summary>
	public void ClickGetReward()
	{
		// Only sends the request; the row's display changes when RefreshData is called.
		ServerInfect.Instance.ExchangeMeritAward(this.ClinetIndex);
	}
}
