/*
 * Fills the treasure-box rows. For row i it reads the box and key counts for the ids at position
 * i, then copies the ids, counts, buy flag and a box type cast from i into the row. The static Ins
 * handle also stores the box and key ids of the last hunt a row started.
 */
using UnityEngine;

public class GameUI_Ctrl_MallBOX : MonoBehaviour
{
	public static GameUI_Ctrl_MallBOX Ins;
	public GameUI_Ctrl_MallBOXItem[] items;
	public string boxId;
	public string keyId;
	/// <summary>
	/// These three arrays are parallel and indexed by row, so items must not hold more than three
	/// rows.
	/// </summary>
	private string[] boxIds = new string[]{ "it_box007","it_box006", "it_box005" };
	private string[] boxBuyFlags = new string[]{"sc020","sc005",string.Empty};
	private string[] keyIds = new string[]{ "it_yaoshi003","it_yaoshi002", "it_yaoshi001" };
	void Awake()
    {
		Ins = this;
	}
	void Update()
	{
	}

	public void Init()
	{

		for (int i = 0; i < items.Length; i++)
		{
			// Ids missing from the item data count as 0.
			int boxCount = 0;
			int keyCount = 0;
			if (GameItemData.Instance.datas.ContainsKey(boxIds[i]))
			{
				boxCount = GameItemData.Instance.datas[boxIds[i]].count;
			}
			if (GameItemData.Instance.datas.ContainsKey(keyIds[i]))
			{
				keyCount = GameItemData.Instance.datas[keyIds[i]].count;
			}
			GameUI_Ctrl_MallBOXItem item = items[i];
			item.curBoxCountLabel.text = "X" + boxCount;
			item.curKeyCountLabel.text = "X" + keyCount;
			item.boxCount = boxCount;
			item.keyCount = keyCount;
			item.boxId = boxIds[i];
			item.keyId = keyIds[i];
			item.boxBuyFlag = boxBuyFlags[i];
			// Row order sets the type: row 0 gets TreasureBoxType value 0.
			item.boxType = (TreasureBoxType)i;
		}
	}
}
