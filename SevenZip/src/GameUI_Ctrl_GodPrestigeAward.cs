/*
 * Fills one prestige-exchange row from a config entry: drop icon, quality background, name,
 * prestige progress and claim state. Rows are compared by position. Rows before nowIndex show as
 * claimed. The row at nowIndex shows the claim button once prestige reaches its target, and every
 * other row shows as in progress. The drop type parsed from the drop entry chooses how the icon
 * control is set up.
 */
using System;
using UnityEngine;

public class GameUI_Ctrl_GodPrestigeAward : MonoBehaviour
{
	public UITexture tx_DropIcon;

	public UITexture tx_DropBg;

	public UILabel label_DropName;

	public UILabel label_Progress;

	public GameObject bt_GetAward;

	public GameObject ob_IsGet;

	public GameObject ob_Underway;

	public GameUI_Ctrl_Icon iconCtrl;

	/// <summary>
	/// Row position stored from Init.
	/// </summary>
	private int IndexCount;

	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	private void OnDestroy()
	{
		this.tx_DropIcon = null;
		this.tx_DropBg = null;
		this.bt_GetAward = null;
		this.ob_IsGet = null;
		this.ob_Underway = null;
	}

	/// <summary>
	/// Init the specified ctrl, indexCount, nowIndex and NowPrestige.
	/// </summary>
	/// <param name="ctrl">Ctrl.</param>
	/// <param name="indexCount">Index count.</param>
	/// <param name="nowIndex">Now index.</param>
	/// <param name="NowPrestige">Now prestige.</param>
	public void Init(ClientInfectPrestigeExchangeCtrl ctrl, int indexCount, int nowIndex, int NowPrestige)
	{
		// Only the first entry under the drop id is displayed.
		ClientDropCtrl clientDropCtrl = ClientDropData.Instance.dic[ctrl.dropId][0];
		InfecDropCtrl infecDropView = ClientDropData.Instance.GetInfecDropView(clientDropCtrl);
		this.tx_DropIcon.mainTexture = infecDropView.icon;
		if (infecDropView.qualityIcon != null)
		{
			this.tx_DropBg.gameObject.SetActive(true);
			this.tx_DropBg.mainTexture = infecDropView.qualityIcon;
			if (infecDropView.type == DropType.SKILL)
			{
				this.tx_DropBg.transform.localPosition = new Vector3(0f, 0f, -6f);
				this.tx_DropBg.transform.localScale = new Vector3(132f, 132f, 1f);
			}
			else
			{
				this.tx_DropBg.transform.localPosition = new Vector3(0f, 0f, -4f);
				this.tx_DropBg.transform.localScale = new Vector3(120f, 120f, 1f);
			}
		}
		else
		{
			this.tx_DropBg.gameObject.SetActive(false);
		}
		this.label_DropName.text = infecDropView.name + "X" + infecDropView.count;
		// Current prestige against this row's target, for example 1200/1500.
		this.label_Progress.text = NowPrestige + "/" + ctrl.prestigeValue;
		this.IndexCount = indexCount;
		this.bt_GetAward.SetActive(false);
		this.ob_IsGet.SetActive(false);
		this.ob_Underway.SetActive(false);
		// With nowIndex 2, rows 0 and 1 show claimed. Row 2 shows the button if prestige has
		// reached its target and in progress otherwise, and rows 3 and up show in progress.
		if (indexCount < nowIndex)
		{
			this.ob_IsGet.SetActive(true);
		}
		else if (indexCount == nowIndex && NowPrestige >= ctrl.prestigeValue)
		{
			this.bt_GetAward.SetActive(true);
		}
		else
		{
			this.ob_Underway.SetActive(true);
		}
		// The type is parsed from the drop entry's type string, and int.Parse throws
		// FormatException on a non-numeric string. Only CARD, EQUIP, ITEM and SKILL set up the
		// icon; chip and other types close its collider.
		DropType type = (DropType)int.Parse(clientDropCtrl.type);
		if (type != DropType.CARD)
		{
			if (type != DropType.EQUIP)
			{
				if (type != DropType.ITEM)
				{
					if (type != DropType.SKILL)
					{
						this.iconCtrl.CloseCollider();
					}
					else
					{
						this.iconCtrl.Init(clientDropCtrl.id, DropType.SKILL);
					}
				}
				else
				{
					this.iconCtrl.Init(clientDropCtrl.id, DropType.ITEM);
				}
			}
			else
			{
				this.iconCtrl.Init(clientDropCtrl.id, DropType.EQUIP);
			}
		}
		else
		{
			this.iconCtrl.Init(clientDropCtrl.id, DropType.CARD);
		}
	}
}
