/*
 * Hosts the handbook screen's card and equipment tabs and switches which child views are shown.
 * Awake registers the instance, and Start opens the card tab. Each tab switch hides or closes the
 * views that belong to the other tab. Sub-views such as the equipment list, the evolution route
 * and the collection list are loaded from Resources paths on first use, found afterwards through
 * their static Ins, and shown again instead of being reloaded. The card and equipment views call
 * back here to show the collected count and the collection buttons.
 */
using UnityEngine;
using System;
using Language = System.String;

public class GameUI_Handbook_MasterControl : GameUI
{
	public static GameUI_Handbook_MasterControl Ins;

	public string path_Handbook_Collect;
	public string path_Handbook_Evolution;
	public string path_Handbook_CardDetail;
	public string path_Handbook_EqTotle;
	public string path_Handbook_EqDetail;
	public GameObject bt_CardRoot;
	public GameObject bt_EqRoot;
	public GameObject bt_ComeBack;
	public GameObject card_Root;
	public GameObject eq_Root;

	public LabelDisplayCtrl title_Card;
	public LabelDisplayCtrl title_Eq;

	public UILabel label_CollectCount;

	GameUI currentUI;
	AlmanacType type;

	void Awake()
	{
		Ins = this;
		InitCallBack();

		currentUI = GameUI_HandbookTotleCard.Ins;
		type = AlmanacType.CARD;
	}

	void Start()
	{
		ClickTitleCard();
	}

	void OnDestroy()
	{
		Ins = null;
		currentUI = null;
	}

	#region UI操作
	void Close()
	{
		// Destroys the whole screen, clears the icon and pet prefab caches, releases unused assets
		// and forces a garbage collection.
		Destroy(gameObject);
		HxSingleton<HxIO>.Ins.ICON.Clear();
		HxSingleton<HxIO>.Ins.PrefabPet.Clear();
		Resources.UnloadUnusedAssets();
		GC.Collect();
	}

	public override void OpenUI(GameUIType _type)
	{
		base.OpenUI(_type);
	}

	public override void CloseUI(GameUIType type)
	{
		base.CloseUI(type);
		// Closing always destroys the screen rather than hiding it.
		Close();
	}

	public override void Init()
	{
		base.Init();
	}
	#endregion

	#region 监听库
	public override void InitCallBack()
	{
		base.InitCallBack();
	}

	public override void UnitCallBack()
	{
		base.UnitCallBack();
	}
	#endregion

	/// <summary>
	/// 集换卡界面
	/// </summary>
	public void ClickTitleCard()
	{
		title_Card.SetisChecked(true);
		title_Eq.SetisChecked(false);
		card_Root.SetActive(true);
		eq_Root.SetActive(false);
		bt_EqRoot.SetActive(false);

		// Uses GameUI_HandbookTotleCard.Ins without a null check, so the card grid must already
		// exist.
		DisplayHandbookCardTotle();

		if (GameUI_HandbookTotleEquip.Ins != null)
		{
			GameUI_HandbookTotleEquip.Ins.HideUI();
		}

		if (GameUI_HandbookCollect.Ins != null)
		{
			GameUI_HandbookCollect.Ins.Close();
		}
	}

	/// <summary>
	/// 装备界面
	/// </summary>
	public void ClickTitleEq()
	{
		title_Card.SetisChecked(false);
		title_Eq.SetisChecked(true);
		card_Root.SetActive(false);
		eq_Root.SetActive(true);
		bt_CardRoot.SetActive(false);
		bt_EqRoot.SetActive(true);

		if (GameUI_HandbookCollect.Ins != null)
		{
			GameUI_HandbookCollect.Ins.Close();
		}

		if (GameUI_HandbookTotleEquip.Ins != null)
		{
			GameUI_HandbookTotleEquip.Ins.AppearUI();
		}
		else
		{
			// The equipment view is created on the first visit, and its Awake loads the attack
			// type.
			GameObject obj = GameObject.Instantiate(Resources.Load(path_Handbook_EqTotle)) as GameObject;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localRotation = Quaternion.identity;
			obj.transform.localScale = Vector3.one;
			// Parenting keeps the local values set above rather than the world placement.
			obj.transform.SetParent(transform, false);
			obj.SetActive(true);
		}
	}

	#region 集换卡界面相关方法
	//打开收集状态背景
	public void OpenHandbookCollectBtRoot()
	{
		bt_CardRoot.SetActive(true);
		bt_ComeBack.SetActive(true);
		// The count label is shown and hidden through its parent object.
		label_CollectCount.transform.parent.gameObject.SetActive(true);
	}

	//给卡片收集个设置个数
	public void SetCollectCount(string str)
	{
		label_CollectCount.text = str;
	}

	/// <summary>
	/// 打开卡片汇总界面
	/// </summary>
	public void DisplayHandbookCardTotle()
	{
		// Returns the card tab to its starting state: the other card sub-views are hidden and the
		// card grid shows the nature buttons.
		if (GameUI_HandbookEvolution.Ins != null)
		{
			GameUI_HandbookEvolution.Ins.HideUI();
		}

		if (GameUI_HandbookCollect.Ins != null)
		{
			GameUI_HandbookCollect.Ins.HideUI();
		}

		bt_CardRoot.SetActive(false);

		GameUI_HandbookTotleCard.Ins.AppearUI();
		GameUI_HandbookTotleCard.Ins.RetrunNatureUI();
	}

	// 点击进入集换卡进化路线界面
	public void ClickOpenEvolutionUI()
	{
		if (GameUI_HandbookEvolution.Ins != null)
		{
			// If already visible, returns before the card grid and the count are hidden again.
			if (GameUI_HandbookEvolution.Ins.Root.activeSelf)
				return;
			GameUI_HandbookEvolution.Ins.AppearUI();
		}
		else
		{
			GameObject obj_Panel = GameObject.Instantiate(Resources.Load(path_Handbook_Evolution)) as GameObject;
			obj_Panel.transform.localPosition = Vector3.zero;
			obj_Panel.transform.localRotation = Quaternion.identity;
			obj_Panel.transform.localScale = Vector3.one;
			// The evolution view sits under card_Root, so it is hidden along with card_Root when
			// the equipment tab opens.
			obj_Panel.transform.parent = card_Root.transform;
			obj_Panel.SetActive(true);
		}

		GameUI_HandbookTotleCard.Ins.HideUI();
		label_CollectCount.transform.parent.gameObject.SetActive(false);

		if (GameUI_HandbookCollect.Ins != null)
		{
			GameUI_HandbookCollect.Ins.HideUI();
		}
	}

	// 打开集换卡详细界面
	public void OpenCardDetail(string cardId)
	{
		if (GameUI_HandbookCardDetail.Ins != null)
			return;

		// Relies on InstanceUIObj leaving GameUI_HandbookCardDetail.Ins set, because it is used
		// right after. The early return allows only one detail view at a time.
		GameUI_Con_HandbookCardDetail.Ins.InstanceUIObj();
		GameUI_HandbookCardDetail.Ins.InitData(cardId);
	}

	// 打开装备详细界面
	public void OpenEqDetail(string eqId)
	{
		if (GameUI_HandbookEqDetail.Ins != null)
			return;

		// Same single-instance pattern, applied to the equipment detail view.
		GameUI_Con_HandbookEqDetail.Ins.InstanceUIObj();
		GameUI_HandbookEqDetail.Ins.InitData(eqId);
	}

	// 打开集换卡卡片收集界面
	public void ClickOpenCardCollectUI()
	{
		if (GameUI_HandbookCollect.Ins != null)
		{
			if (GameUI_HandbookCollect.Ins.Root.activeSelf)
				return;
			GameUI_HandbookCollect.Ins.AppearUI();
		}
		else
		{
			GameObject t_go = GameObject.Instantiate(Resources.Load(path_Handbook_Collect)) as GameObject;
			t_go.transform.localPosition = Vector3.zero;
			t_go.transform.localRotation = Quaternion.identity;
			t_go.transform.localScale = Vector3.one;
			t_go.transform.parent = transform;
			t_go.SetActive(true);
			// The list type is passed only when the collection view is created; a reused view is
			// simply shown again.
			GameUI_HandbookCollect.Ins.InitListData(AlmanacType.CARD);
		}

		label_CollectCount.transform.parent.gameObject.SetActive(false);
		GameUI_HandbookTotleCard.Ins.HideUI();

		if (GameUI_HandbookEvolution.Ins != null)
		{
			GameUI_HandbookEvolution.Ins.HideUI();
		}
	}
	#endregion

	#region 装备界面相关方法
	// 打开集换卡装备收集界面
	public void ClickOpenEqCollectUI()
	{
		if (GameUI_HandbookCollect.Ins != null)
		{
			if (GameUI_HandbookCollect.Ins.Root.activeSelf)
				return;
			GameUI_HandbookCollect.Ins.AppearUI();
		}
		else
		{
			GameObject t_go = GameObject.Instantiate(Resources.Load(path_Handbook_Collect)) as GameObject;
			t_go.transform.localPosition = Vector3.zero;
			t_go.transform.localRotation = Quaternion.identity;
			t_go.transform.localScale = Vector3.one;
			t_go.transform.parent = transform;
			t_go.SetActive(true);
			GameUI_HandbookCollect.Ins.InitListData(AlmanacType.EQUIPMENT);
		}

		GameUI_HandbookTotleEquip.Ins.HideUI();
	}

	// 点击选择装备界面加载装备属性
	public void ClickChooseEquipType(GameObject ob)
	{
		if (GameUI_HandbookCollect.Ins != null)
		{
			GameUI_HandbookCollect.Ins.HideUI();
		}

		// The type number is the third underscore-separated part of the clicked object's name, so
		// a name like "bt_eq_2" gives 2, which is cast directly to EquipmentPositionType.
		int type = Int32.Parse(ob.name.Split('_')[2]);
		GameUI_HandbookTotleEquip.Ins.Equiptype = (EquipmentPositionType)type;
		// ResetUI shows the equipment view and reloads the ids for the new type.
		GameUI_HandbookTotleEquip.Ins.ResetUI();
	}
	#endregion
}
