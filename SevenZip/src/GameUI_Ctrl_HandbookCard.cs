using UnityEngine;

/// <summary>
/// One card tile of the handbook grid or of the catch catalogue: icon, quality frame and name, lit
/// when the card has been collected and grey otherwise. index is the card's place in the full list,
/// kept by the grid as tiles are recycled.
/// </summary>
public class GameUI_Ctrl_HandbookCard : MonoBehaviour
{
	public UITexture tx_Icon;
	public UITexture tx_Quality;
	public UILabel label_Name;
	public int index;

	private string cardId = string.Empty;
	// The handbook opens details through its master control; the catch catalogue opens them itself.
	private bool inHandbook;

	void OnDestroy()
	{
		tx_Icon = null;
		tx_Quality = null;
	}

	public void InitCardData(string id)
	{
		inHandbook = true;
		SetCard(id);
	}

	public void InitCaptruePetData(string id)
	{
		inHandbook = false;
		SetCard(id);
	}

	void SetCard(string id)
	{
		cardId = id;
		ClientCardCtrl card = ClientCardData.Instance.GetClientCardCtrl(id);
		tx_Icon.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(card.icon);
		tx_Quality.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon("Q_Lv" + card.quality);
		label_Name.text = card.name;

		// Cards not collected yet are shown half grey.
		Color color = GameAlmanac.Instance.JudgeInGainTotal(id) ? new Color(1f, 1f, 1f, 1f) : new Color(0.5f, 0.5f, 0.5f, 1f);
		tx_Icon.color = color;
		tx_Quality.color = color;
	}

	void OnClick()
	{
		if (cardId.Equals(string.Empty))
			return;

		if (inHandbook)
		{
			GameUI_Handbook_MasterControl.Ins.OpenCardDetail(cardId);
			return;
		}
		// Only one detail view at a time.
		if (GameUI_HandbookCardDetail.Ins != null)
			return;
		GameUI_Con_HandbookCardDetail.Ins.InstanceUIObj();
		GameUI_HandbookCardDetail.Ins.InitData(cardId);
	}
}
