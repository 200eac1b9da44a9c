/*
 * A popup listing equipment for the slot in the static equipType, which must be set before the
 * popup is created because Awake reads it. A click on an item moves the highlight tag to that
 * item. ClickChange reports the chosen id through chooseEquipCallBack and closes; ClickClose
 * closes and raises closeEquipmentCallBack.
 */
using UnityEngine;

public class GameUI_GamePetChoose_Equipment : GameUI 
{
	public static GameUI_GamePetChoose_Equipment instance;


	public static  EquipmentPositionType equipType;
	public GameUI_Ctrl_EquipmentManager equipCtrlManager;
	public GameUI_Ctrl_Equipment nowChooseCtrl;

	public GameUI_Detail_Equipment detail;
	public string nowChooseId;

	public UIButtonMessage change;

	public event ChooseEquipCallBack chooseEquipCallBack;

	public event CloseEquipmentCallBack closeEquipmentCallBack;

	private void Awake()
	{
		instance = this;
		PlayerUIAnimation ();
		Init ();
	}

	public override void Init ()
	{
		equipCtrlManager.equipType = equipType;
		equipCtrlManager.Init ();
	}
	public override void CloseUI (GameUIType type)
	{
		Close ();
	}

	public void Close()
	{
		Destroy (this.gameObject);
	}

	/// <summary>
	/// Removes the tag from the previous choice before tagging the new one, so only one item is
	/// highlighted.
	/// </summary>
	public void ClickEquip(GameObject obj)
	{
		if (nowChooseCtrl != null) 
		{
			nowChooseCtrl.RemoveTag ();
		}
		nowChooseCtrl = obj.GetComponent<GameUI_Ctrl_Equipment> ();
		nowChooseId = nowChooseCtrl.equipmentId;
		nowChooseCtrl.AddTag ();
	}

	/// <summary>
	/// With nothing chosen, the popup stays open and no event is raised.
	/// </summary>
	public void ClickChange()
	{
		if (nowChooseCtrl == null) {
			return;		
		}

		if (chooseEquipCallBack != null) 
		{
			chooseEquipCallBack(nowChooseCtrl.equipmentId);
		}

		CloseUI (GameUIType.NONE);
	}

	public delegate void ChooseEquipCallBack(string equipId);
	public delegate void CloseEquipmentCallBack();
	public void ClickClose()
	{
		CloseUI (GameUIType.NONE);
		if (closeEquipmentCallBack != null) 
		{
			closeEquipmentCallBack();		
		}
	}

	/// <summary>
	/// The equipment row sits two levels above obj. The static fields must be set before
	/// InstanceUIObj builds the detail view.
	/// </summary>
	public void ClickDetail(GameObject obj)
	{
		GameUI_Ctrl_Equipment ctrl = obj.transform.parent.parent.gameObject.GetComponent<GameUI_Ctrl_Equipment> ();
		GameUI_Con_Detail_Equipment.equipmentId = ctrl.equipmentId;
		GameUI_Con_Detail_Equipment.needShowChange = false;
		GameUI_Con_Detail_Equipment.needShowUpgrade = true;
		GameUI_Con_Detail_Equipment.Ins.InstanceUIObj ();



	}
}
