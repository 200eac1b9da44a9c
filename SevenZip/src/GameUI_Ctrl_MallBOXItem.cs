/*
 * Handles the hunt buttons of one treasure-box row. A single hunt needs at least one box and one
 * key, and a ten hunt needs ten of each. With enough held, the ids are stored on
 * GameUI_Ctrl_MallBOX.Ins and GameMall is asked to hunt. Otherwise a confirm dialog opens, and
 * confirming it calls GameUI_Mall.instance.SetDaoJu.
 */
using UnityEngine;

public class GameUI_Ctrl_MallBOXItem : MonoBehaviour 
{
	public UILabel curBoxCountLabel;
	public UILabel curKeyCountLabel;
	public TreasureBoxType boxType;
	public int boxCount;
	public int keyCount;
	public string boxId;
	public string keyId;
    public string boxBuyFlag;

	/// <summary>
	/// Reset to zero in HuntBoxNew and passed unchanged to GameHuntTreasureTen.
	/// </summary>
	private int totalGems;
	private int buyBoxCount;

    void Start()
    {
    }
	void Update()
	{
	}
	public void HuntTreasureOnce()
    {
		if(boxCount>0 && keyCount>0)
        {
			GameUI_Ctrl_MallBOX.Ins.boxId = boxId;
			GameUI_Ctrl_MallBOX.Ins.keyId = keyId;
			GameMall.Instance.GameHuntTreasureOnce(boxId, keyId);
		}
        else
        {
			JumpToDaoJu();
        }
		
	}
	private void JumpToDaoJu()
    {
		GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER,ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_138));
		GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
		// The handler removes itself when it runs, so each confirm calls SetDaoJu once.
		GameUI_Confirm.Ins.clickConfirmCallBack += HandleclickConfirmCallBack;
	}

	void HandleclickConfirmCallBack()
	{
		GameUI_Confirm.Ins.clickConfirmCallBack -= HandleclickConfirmCallBack;
		GameUI_Mall.instance.SetDaoJu();
	}

	public void HuntTreasureTen()
	{
		HuntBoxNew();
	}
	public void HuntBoxNew()
    {
		buyBoxCount = 0;
		totalGems = 0;
		//剩余试探次数
		int canHunt;
		bool toHunt = true;
		switch (boxType)
		{
			case TreasureBoxType.GoldBox:
			case TreasureBoxType.SilverBox:
				int alreadyBuyBoxCount = 0;
				if (GameMall.Instance.alreadyBuyItemCountDic.ContainsKey(boxId))
				{
					alreadyBuyBoxCount = GameMall.Instance.alreadyBuyItemCountDic[boxId];
				}
				int canBuy = ClientVipData.Instance.GetCanBuyCount(boxBuyFlag);
				canHunt = canBuy - alreadyBuyBoxCount;//剩余试探次数
				// Fewer than ten boxes, or enough boxes but fewer than ten keys, blocks the hunt.
				// With boxCount 12 and keyCount 7, 3 keys are missing, so the dialog opens
				// instead.
				int needBoxCount = 10 - boxCount;
				if (needBoxCount > 0)
				{
					toHunt = false;
				}
				else
				{
					int needKeyCount = 10 - keyCount;
					if (needKeyCount > 0)
					{
						toHunt = false;
					}
				}
				break;
			case TreasureBoxType.CuprumBox:
				int needCuprumBoxCount = 10 - boxCount;
				if (needCuprumBoxCount > 0)
				{
					toHunt = false;
				}
				else
				{
					int needCuprumKeyCount = 10 - keyCount;
					if (needCuprumKeyCount > 0)
					{
						toHunt = false;
					}
				}
				break;
		}
		// Box types outside the switch keep toHunt true and always hunt directly.
		if (toHunt)
		{
			HuntTreasureTenTimes();
		}
		else
		{
			JumpToDaoJu();
		}
	}
	public void ConfirmBuyCallBack()
	{
		// Both handlers are removed before hunting so a later dialog does not call them again.
		GameUI_Confirm.Ins.clickConfirmCallBack -= ConfirmBuyCallBack;
		GameUI_Confirm.Ins.clickCancelCallBack -= CancelBuyCallBack;
		HuntTreasureTenTimes();
	}
	public void CancelBuyCallBack()
	{
		GameUI_Confirm.Ins.clickConfirmCallBack -= ConfirmBuyCallBack;
		GameUI_Confirm.Ins.clickCancelCallBack -= CancelBuyCallBack;
	}
	/// <summary>
	/// 宝物挑战
	/// </summary>
	private void HuntTreasureTenTimes()
	{
		GameUI_Ctrl_MallBOX.Ins.boxId = boxId; 
		GameUI_Ctrl_MallBOX.Ins.keyId = keyId;
		GameMall.Instance.GameHuntTreasureTen(boxId, keyId, buyBoxCount, totalGems);
	}
}
