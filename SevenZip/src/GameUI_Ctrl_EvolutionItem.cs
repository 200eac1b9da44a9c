/*
 * Shows one evolution material row: an icon, a name and an owned/needed count, coloured green when
 * there is enough and red otherwise. Init reads the card's evolution entry to pick the material,
 * and Ref updates the count locally after a spend.
 */
using UnityEngine;
public class GameUI_Ctrl_EvolutionItem : MonoBehaviour 
{
	public string cardId;
	public UITexture icon;
	public UILabel count;
	public UILabel itemName;
	public bool beNext = false;
	public int nowCount;
	public int needCount;
	public string itemId;
	
	public void Init()
	{
		// cardId keys an owned card in GameCards; that card's own cardId field keys the evolution
		// table.
		GameCardCtrl card = GameCards.Instance.dic[cardId];
		// beNext picks the card-specific material with itemNum; otherwise the fixed
		// it_jinhuajiaonang material with evoNum.
		if(beNext)
		{
			Debug.Log(ClientEvolution.Instance.dic[card.cardId].itemId);
			itemId = ClientEvolution.Instance.dic[card.cardId].itemId;
			string iconName = ClientItemData.Instance.datas[ClientEvolution.Instance.dic[card.cardId].itemId].icon;
			icon.mainTexture = HxIO.Ins.LoadItem(iconName);
			itemName.text = ClientItemData.Instance.datas[ClientEvolution.Instance.dic[card.cardId].itemId].name;
			
			icon.enabled = true;
			needCount = ClientEvolution.Instance.dic[card.cardId].itemNum;
			nowCount = GameItemData.Instance.GetItemCount(ClientEvolution.Instance.dic[card.cardId].itemId);
			// The tags are NGUI colour markup closed by [-]; for example, 3 owned of 5 needed
			// gives [ff0000]3[-]/5.
			if(nowCount >= needCount) 
			{
				count.text = "[00ff00]" + nowCount.ToString() + "[-]/"+needCount.ToString();
			}
			else
			{
				count.text = "[ff0000]" + nowCount.ToString() + "[-]/"+needCount.ToString();
			}
			count.enabled = true;
			itemName.enabled = true;
		}
		else
		{
			icon.mainTexture = HxIO.Ins.LoadItem(ClientItemData.Instance.datas["it_jinhuajiaonang"].icon);
			itemName.text = ClientItemData.Instance.datas["it_jinhuajiaonang"].name;
			needCount = ClientEvolution.Instance.dic[card.cardId].evoNum;
			nowCount = GameItemData.Instance.GetItemCount("it_jinhuajiaonang");
			if(nowCount >= needCount) 
			{
				count.text = "[00ff00]" + nowCount.ToString() + "[-]/"+needCount.ToString();
			}
			else
			{
				count.text = "[ff0000]" + nowCount.ToString() + "[-]/"+needCount.ToString();
			}
			
			icon.enabled = true;
			count.enabled = true;
			itemName.enabled = true;
		}
	}
	
	/// <summary>
	/// Deducts one cost without re-reading the inventory; for example, 7 owned with 5 needed leaves
	/// 2, shown red as 2/5.
	/// </summary>
	public void Ref()
	{
		nowCount -= needCount;
		if(nowCount >= needCount) 
		{
			count.text = "[00ff00]" + nowCount.ToString() + "[-]/"+needCount.ToString();
		}
		else
		{
			count.text = "[ff0000]" + nowCount.ToString() + "[-]/"+needCount.ToString();
		}
	}

	/// <summary>
	/// Init and Ref dereference icon or count, so neither may run after Clear.
	/// </summary>
	public void Clear()
	{
		icon = null;
		count = null;
	}
}
