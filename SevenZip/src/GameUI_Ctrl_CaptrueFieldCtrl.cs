using System;
using UnityEngine;

/// <summary>
/// One capture-field entry: it shows the remaining attempts and either an enter button or the
/// required level.
/// </summary>
public class GameUI_Ctrl_CaptrueFieldCtrl : MonoBehaviour
{
	public UILabel label_ResidueCount;

	public GameObject bt_Begin;

	public GameObject noOpenObj;

	public UILabel label;

	private int index;

	private string fieldId;

	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	private void OnDestroy()
	{
		this.bt_Begin = null;
		this.noOpenObj = null;
	}

	/// <summary>
	/// Init the specified ctrl and index.
	/// </summary>
	/// <param name="ctrl">Ctrl.</param>
	/// <param name="index">Index.</param>
	public void Init(ServerCaptrueFieldCtrl ctrl, int index)
	{
		this.label_ResidueCount.text = ctrl.residueCount.ToString() + "/" + ctrl.maxCount;
		this.index = index;
		this.fieldId = ctrl.fieldId;
		// A player at exactly openLevel can already enter.
		if (GamePlayer.Instance.data.playerLevel >= ctrl.openLevel)
		{
			this.bt_Begin.SetActive(true);
			this.noOpenObj.SetActive(false);
		}
		else
		{
			this.bt_Begin.SetActive(false);
			this.noOpenObj.SetActive(true);
			this.label.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_96) + ctrl.openLevel.ToString();
		}
	}

	/// <summary>
	/// Clicks the check field pet.
	/// </summary>
	private void ClickCheckFieldPet()
	{
		GameUI_PetCaptrue.Ins.CheckFieldPet(this.index);
	}

	/// <summary>
	/// Clicks the enter field.
	/// </summary>
	private void ClickEnterField()
	{
		GameUI_PetCaptrue.Ins.EnterField(this.fieldId, this.index);
	}
}
