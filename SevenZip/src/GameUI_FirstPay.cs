/*
 * Shows the first-recharge offer and its rewards. Awake plays the open animation and shows upInfo
 * based on the VIP lock. Start fills the view from ServerVIP's first pay state and the first_pay
 * drop list, then subscribes to the award callback. Claiming goes through GetPIKAQIU, and the
 * callback hides the claim button.
 */
using UnityEngine;

public class GameUI_FirstPay : GameUI
{
	public static GameUI_FirstPay Ins;
	public GameObject upInfo;
	public GameObject chargeObj;
	public GameObject getObj;
	public UITexture petIcon;
	public UITexture petIcon2;
	public UITexture itemIcon;
	public UILabel itemCount;
	public UILabel goldCount;
	public Transform modelRoot;

	void Awake()
	{
		PlayerUIAnimation();
		Ins = this;
		if(PELTERIA_Helper.GetVipLock())
		{
			upInfo.SetActive(true);
		}
		else
		{
			upInfo.SetActive(false);
		}
	}
	
	void Start()
	{
		InitData();
	}
	
	public void InitData()
	{
		Debug.Log("CurFirstPayFlag:" +ServerVIP.Ins.firstPayState);
		// Not paid shows the recharge button, paid but unclaimed shows the claim button, and
		// claimed hides both.
		switch(ServerVIP.Ins.GetFirstPayState)
		{
		case FirstPayState.NOPAY:
			chargeObj.SetActive(true);
			getObj.SetActive(false);
			break;
		case FirstPayState.NOGETAWARD:
			chargeObj.SetActive(false);
			getObj.SetActive(true);
			break;
		case FirstPayState.HAVEGETAWARD:
			chargeObj.SetActive(false);
			getObj.SetActive(false);
			break;
		}
		ClientDropCtrl[] drops = ClientDropData.Instance.dic["first_pay"];
		for(int i = 0;i < drops.Length;i ++)
		{
			// type is a numeric string cast to DropType; int.Parse throws on other text, and types
			// outside these four cases are ignored.
			switch((DropType)int.Parse(drops[i].type))
			{
			// Each CARD drop sets both pet icons and adds a model under modelRoot that plays
			// Attack, then Idle.
			case DropType.CARD:
				petIcon.mainTexture = HxIO.Ins.LoadPetIcon(ClientCardData.Instance.GetClientCardCtrl(drops[i].id).icon);
				petIcon2.mainTexture = HxIO.Ins.LoadPetIcon(ClientCardData.Instance.GetClientCardCtrl(drops[i].id).icon);
				GameObject model = (GameObject)Instantiate(HxIO.Ins.LoadPet(ClientCardData.Instance.GetClientCardCtrl(drops[i].id).model));
				model.transform.parent = modelRoot;
				model.transform.localPosition = Vector3.zero;
				model.transform.localScale = new Vector3(1,1,1);
				model.transform.localRotation = Quaternion.identity;
				Transform[] trans = model.GetComponentsInChildren<Transform>();
				foreach (Transform _tran in trans)
				{
					_tran.gameObject.layer = 25;
				}	
				model.GetComponent<Animation>().CrossFade("Attack",0.1f,PlayMode.StopAll);
				model.GetComponent<Animation>().CrossFadeQueued("Idle",0.1f,QueueMode.CompleteOthers);
				break;
			// ITEM and EQUIP share itemIcon and itemCount, so a later such drop overwrites an
			// earlier one.
			case DropType.ITEM:
				itemIcon.mainTexture = HxIO.Ins.LoadItem(ClientItemData.Instance.GetClientItemCtrl(drops[i].id).icon);
				itemCount.text = "X" + drops[i].count.ToString();
				break;
			case DropType.GOLD:
				goldCount.text = "X" + drops[i].count.ToString();
				break;
			case DropType.EQUIP:
				itemIcon.mainTexture = HxIO.Ins.LoadEquip(ClientEquipment.Instance.GetEquipCtrl(drops[i].id).icon);
				itemCount.text = "X" + drops[i].count.ToString();
				break;
			}
		}
		// The handler is removed in CloseUI and in the callback; removing a handler that is absent
		// from an event does nothing.
		ServerVIP.Ins.getFirstPayAwardCallBack += GetPIKAQIUCallBack;
	}
	
	public override void CloseUI(GameUIType type)
	{
		ServerVIP.Ins.getFirstPayAwardCallBack -= GetPIKAQIUCallBack;
		
		Close();
	}
	
	public void ClickClose()
	{
		CloseUI(GameUIType.NONE);
	}
	
	public void ClickRecharge()
	{
		Game_Con_Charge.Ins.InstanceUIObj();
		ClickClose();
	}
	
	void Close()
	{
		Destroy(gameObject);
		
	}
	
	/// <summary>
	/// Only sends the request; the UI updates in GetPIKAQIUCallBack.
	/// </summary>
	public void GetPIKAQIU()
	{
		ServerVIP.Ins.GetFirstPayAward();
	}
	
	public void GetPIKAQIUCallBack()
	{
		ServerVIP.Ins.getFirstPayAwardCallBack -= GetPIKAQIUCallBack;
		getObj.SetActive(false);
	}
}
