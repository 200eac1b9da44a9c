using UnityEngine;

/// <summary>
/// One row of the evolution handbook: up to three cards of one evolution line, left to right,
/// with an arrow before each card after the first. index is the row's place in the full list.
/// </summary>
public class GameUI_Ctrl_HandbookEvolution : MonoBehaviour
{
	public GameObject[] cardRoot = new GameObject[3];
	public UITexture[] tx_Icon = new UITexture[3];
	public UITexture[] tx_Quality = new UITexture[3];
	public UILabel[] label_Name = new UILabel[3];
	public GameObject[] arrow = new GameObject[2];
	public int index;

	private string[] cardIds = new string[3];

	void Awake()
	{
		for (int i = 0; i < cardRoot.Length; i++)
		{
			UIEventListener.Get(cardRoot[i]).onClick = ClickCard;
		}
	}

	void OnDestroy()
	{
		cardRoot = null;
		arrow = null;
	}

	/// <summary>
	/// data holds up to three card ids; a null or empty id leaves that slot and its arrow hidden.
	/// </summary>
	public void Init(string[] data)
	{
		for (int i = 0; i < cardRoot.Length; i++)
		{
			string id = i < data.Length ? data[i] : null;
			bool show = !string.IsNullOrEmpty(id);
			cardIds[i] = show ? id : null;
			cardRoot[i].SetActive(show);
			if (i > 0)
			{
				arrow[i - 1].SetActive(show);
			}
			if (!show)
			{
				continue;
			}
			ClientCardCtrl card = ClientCardData.Instance.GetClientCardCtrl(id);
			tx_Icon[i].mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(card.icon);
			tx_Quality[i].mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon("Q_Lv" + card.quality);
			label_Name[i].text = card.name;
			Color color = GameAlmanac.Instance.JudgeInGainTotal(id) ? new Color(1f, 1f, 1f, 1f) : new Color(0.5f, 0.5f, 0.5f, 1f);
			tx_Icon[i].color = color;
			tx_Quality[i].color = color;
		}
	}

	void ClickCard(GameObject go)
	{
		for (int i = 0; i < cardRoot.Length; i++)
		{
			if (cardRoot[i] == go && cardIds[i] != null)
			{
				GameUI_Handbook_MasterControl.Ins.OpenCardDetail(cardIds[i]);
				return;
			}
		}
	}
}
