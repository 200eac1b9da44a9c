/*
 * A popup for picking one pet or a set of pets for another feature, set up beforehand through
 * static fields. Awake copies bagType, removeList, maxChooseCount and haveChoose into
 * petChooseClip. ChooseOver reads back the selection field that matches bagType and passes it to
 * choosePetOverCallBack as one id or to choosePetListOverCallBack as a dictionary, then destroys
 * the popup. The statics must be set before the popup is created, since Awake reads them; handlers
 * can be added through instance once Awake has run.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUI_GamePetChoose : GameUI
{
	public static GameUI_GamePetChoose instance;


	public GameUI_Ctrl_GamePetChoose petChooseClip;


	public bool needChange=false;

	/// <summary>
	/// These statics are shared by every instance and keep their values after the popup closes.
	/// </summary>
	public static PetBagType bagType;

	public static Dictionary<string, string> removeList;

	public static int maxChooseCount;

	public static Dictionary<string,string> haveChoose;

	private void Awake()
	{
		instance = this;
		Init ();
		PlayerUIAnimation ();
	}

	public event ChoosePetOverCallBack choosePetOverCallBack;
	public event ChoosePetListOverCallBack choosePetListOverCallBack;
	public event ChoosePetCancelCallBack choosePetCancelCallBack;

	/// <summary>
	/// MELT and UPDATEOTHER use haveChoose as the starting list. EVOLUTION leaves evolutionId at
	/// the last key in the enumeration, and at its earlier value if haveChoose is empty. Other bag
	/// types ignore haveChoose.
	/// </summary>
	public override void Init ()
	{
		petChooseClip.bagType = bagType;
		petChooseClip.nature = eCardNature.None;
		petChooseClip.removeList = removeList;
		petChooseClip.maxChooseCount = maxChooseCount;
		switch (bagType) 
		{
		case PetBagType.MELT:
			petChooseClip.meltList = haveChoose;
			break;
		case PetBagType.UPDATEOTHER:
			petChooseClip.upgradeList = haveChoose;
			break;
		case PetBagType.EVOLUTION:
			foreach(string key in haveChoose.Keys)
			{
				petChooseClip.evolutionId = key;
			}
			break;
		}
		petChooseClip.Init ();
	}
	public override void CloseUI (GameUIType type)
	{
		Close ();
	}

	public override void InitCallBack ()
	{
		base.InitCallBack ();
	}


public delegate void ChoosePetCancelCallBack();

public delegate void ChoosePetListOverCallBack(Dictionary<string,string> dic);

public delegate void ChoosePetOverCallBack(string id);

	private void Close()
	{
		Destroy (this.gameObject);
	}


	public override void AppearUI ()
	{
		this.gameObject.transform.GetChild (0).gameObject.SetActive (true);
	}

	public override void HideUI ()
	{
		this.gameObject.transform.GetChild (0).gameObject.SetActive (false);
	}


	/// <summary>
	/// Hides the popup while a detail view is open; CloseXiangxi shows it again.
	/// </summary>
	public void ClickPhoto(GameObject obj)
	{
		HideUI ();
	}

	public void CloseXiangxi()
	{
		AppearUI ();
	}
	
	/// <summary>
	/// Single-id cases need a non-empty id, or a non-null nowChooseTeamCtrl for TEAM and STONE, and
	/// they close even with no subscriber. List cases need a non-empty list and a subscriber,
	/// otherwise the popup stays open. Example: UPDATEOTHER with 3 keys and a subscriber passes the
	/// dictionary and closes. Bag types not listed do nothing.
	/// </summary>
	public void ChooseOver()
	{
		switch (bagType) 
		{
			case PetBagType.TEAM:
			 {
				if(petChooseClip.nowChooseTeamCtrl != null)
				{
					if(choosePetOverCallBack != null)
					{
						choosePetOverCallBack(petChooseClip.nowChooseTeamCtrl.petId);
					}
					CloseUI(GameUIType.NONE);
					
					
				}
				break;
			}
		case PetBagType.MEGA:
			{
				if(!petChooseClip.megaId.Equals(string.Empty))
				{
					if(choosePetOverCallBack != null)
					{
						choosePetOverCallBack(petChooseClip.megaId);
					}
					CloseUI(GameUIType.NONE);
				}
				break;
			}
			case PetBagType.EVOLUTION:
			{
				if(!petChooseClip.evolutionId.Equals(string.Empty))
				{
					if(choosePetOverCallBack != null)
					{
						choosePetOverCallBack(petChooseClip.evolutionId);
					}
					CloseUI(GameUIType.NONE);
				}
				break;
			}
			case PetBagType.ADV:
			{
				if(!petChooseClip.advId.Equals(string.Empty))
				{
					if(choosePetOverCallBack != null)
					{
						choosePetOverCallBack(petChooseClip.advId);
					}
					CloseUI(GameUIType.NONE);
				}
				break;
			}
			case PetBagType.STONE:
			 {
				if(petChooseClip.nowChooseTeamCtrl != null)
				{
					if(choosePetOverCallBack != null)
					{
						choosePetOverCallBack(petChooseClip.nowChooseTeamCtrl.petId);
					}
					CloseUI(GameUIType.NONE);
				}
				break;
			}
			case PetBagType.UPDATEOTHER:
			 {
				if(petChooseClip.upgradeList.Keys.Count != 0 && choosePetListOverCallBack != null)
				{
					choosePetListOverCallBack(petChooseClip.upgradeList);
					CloseUI(GameUIType.NONE);
				}
				break;
			}
			case PetBagType.MELT:
			 {
				if(petChooseClip.meltList.Keys.Count != 0 && choosePetListOverCallBack != null)
				{
					choosePetListOverCallBack(petChooseClip.meltList);
					CloseUI(GameUIType.NONE);
				}
				break;
			}
		case PetBagType.Educate:
		{
				if(!petChooseClip.educatePetId.Equals(string.Empty))
				{
					if(choosePetOverCallBack != null)
					{
						choosePetOverCallBack(petChooseClip.educatePetId);
					}
					CloseUI(GameUIType.NONE);
				}
				break;
			}
		case PetBagType.TRAIN:
		{
				if(!petChooseClip.trainId.Equals(string.Empty))
				{
					if(choosePetOverCallBack != null)
					{
						choosePetOverCallBack(petChooseClip.trainId);
					}
					CloseUI(GameUIType.NONE);
				}
				break;
			}
		case PetBagType.MELTDOWN:
		{
				if(!petChooseClip.meltDownId.Equals(string.Empty))
				{
					if(choosePetOverCallBack != null)
					{
						choosePetOverCallBack(petChooseClip.meltDownId);
					}
					CloseUI(GameUIType.NONE);
				}
				break;
			}
		case PetBagType.INHERITDEPUTY:
		{
			if(!petChooseClip.InheritDeputyId.Equals(string.Empty))
			{
				if(choosePetOverCallBack != null)
				{
					choosePetOverCallBack(petChooseClip.InheritDeputyId);
				}
				CloseUI(GameUIType.NONE);
			}
			break;
		}
		case PetBagType.INHERITMAIN:
		{
			if(!petChooseClip.InheritMainId.Equals(string.Empty))
			{
				if(choosePetOverCallBack != null)
				{
					choosePetOverCallBack(petChooseClip.InheritMainId);
				}
				CloseUI(GameUIType.NONE);
			}
			break;
		}
		}
	}

	/// <summary>
	/// Destroy is deferred to the end of the frame, so the cancel event is still raised after
	/// CloseUI.
	/// </summary>
	public void ClickClose()
	{
		CloseUI (GameUIType.NONE);
		if (choosePetCancelCallBack != null) 
		{
			choosePetCancelCallBack();		
		}
	}




}
