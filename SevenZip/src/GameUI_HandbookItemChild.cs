/*
 * Shows one handbook row: a reward icon, up to four condition icons in IconRoot, and a claim state
 * shown by one of three objects. InitData looks up the almanac entry, picks the state and fills
 * the reward icon at once. A coroutine then fills the condition icons, one per frame.
 * ButtonGetClick requests the award, and InitData runs again when GameAlmanac reports back.
 */
using System.Collections;
using UnityEngine;

public class GameUI_HandbookItemChild : MonoBehaviour
{
	public GameUI_HandbookIcon IconGet;

	public GameUI_HandbookIcon[] IconRoot = new GameUI_HandbookIcon[4];

	public GameObject Bt_Get;

	public GameObject Bt_GetNot;

	public GameObject HaveGot;

	/// <summary>
	/// Position in the entry list, used by GameUI_HandbookCollect when it recycles this row; it
	/// shifts the value and passes the matching id back into InitData.
	/// </summary>
	public int index;

	private AlmanacType type;

	private string almanacID = string.Empty;

	public string AlmanacId
	{
		get
		{
			return almanacID;
		}
	}

	private void OnDestroy()
	{
		Bt_Get = null;
		Bt_GetNot = null;
		HaveGot = null;
	}

	public void InitData(string id, AlmanacType type)
	{
		this.type = type;
		GameAlmanacCtrl almanacCtrlById = GameAlmanac.Instance.GetAlmanacCtrlById(type, id);
		almanacID = almanacCtrlById.almanacId;
		bool isCanGotIcon = false;
		// An entry already claimed shows HaveGot. Otherwise canPrice shows the get button, and a
		// false canPrice shows the other button. The reward icon is full colour in the first two
		// cases and grey in the last.
		if (GameAlmanac.Instance.JudgeGetAlmanacTotal(almanacID))
		{
			HaveGot.SetActive(true);
			Bt_Get.SetActive(false);
			Bt_GetNot.SetActive(false);
			isCanGotIcon = true;
		}
		else
		{
			HaveGot.SetActive(false);
			if (almanacCtrlById.canPrice)
			{
				Bt_Get.SetActive(true);
				Bt_GetNot.SetActive(false);
				isCanGotIcon = true;
			}
			else
			{
				Bt_Get.SetActive(false);
				Bt_GetNot.SetActive(true);
			}
		}
		IconGet.InitDate(almanacCtrlById, isCanGotIcon);
		switch (almanacCtrlById.type)
		{
		case AlmanacType.CARD:
			// The coroutine gets isCanGotIcon, but each condition icon takes its tint from its own
			// entry's isGain.
			StartCoroutine(InitCardSlow(almanacCtrlById, isCanGotIcon));
			break;
		case AlmanacType.EQUIPMENT:
			StartCoroutine(InitEquipSlow(almanacCtrlById, isCanGotIcon));
			break;
		case AlmanacType.SKILL:
			StartCoroutine(InitSkillSlow(almanacCtrlById, isCanGotIcon));
			break;
		}
	}

	private void InitCard(GameAlmanacCtrl almanac, bool isCanGotIcon)
	{
		for (int i = 0; i < IconRoot.Length; i++)
		{
			if (i >= almanac.args.Count)
			{
				IconRoot[i].HideIcon();
			}
			else
			{
				IconRoot[i].DisplayIcon();
				IconRoot[i].InitDate(almanac.args[i], AlmanacType.CARD);
			}
		}
	}

	private IEnumerator InitCardSlow(GameAlmanacCtrl almanac, bool isCanGotIcon)
	{
		for (int i = 0; i < IconRoot.Length; i++)
		{
			if (i >= almanac.args.Count)
			{
				IconRoot[i].HideIcon();
			}
			else
			{
				IconRoot[i].InitDate(almanac.args[i], AlmanacType.CARD);
			}
			// yield return 0 waits one frame, so four icons take four frames; slots past
			// args.Count are hidden.
			yield return 0;
		}
	}

	private void InitEquip(GameAlmanacCtrl almanac, bool isCanGotIcon)
	{
		for (int i = 0; i < IconRoot.Length; i++)
		{
			if (i >= almanac.args.Count)
			{
				IconRoot[i].HideIcon();
			}
			else
			{
				IconRoot[i].InitDate(almanac.args[i], AlmanacType.EQUIPMENT);
			}
		}
	}

	private IEnumerator InitEquipSlow(GameAlmanacCtrl almanac, bool isCanGotIcon)
	{
		for (int i = 0; i < IconRoot.Length; i++)
		{
			if (i >= almanac.args.Count)
			{
				IconRoot[i].HideIcon();
			}
			else
			{
				IconRoot[i].InitDate(almanac.args[i], AlmanacType.EQUIPMENT);
			}
			yield return 0;
		}
	}

	private void InitSkill(GameAlmanacCtrl almanac, bool isCanGotIcon)
	{
		for (int i = 0; i < IconRoot.Length; i++)
		{
			if (i >= almanac.args.Count)
			{
				IconRoot[i].HideIcon();
			}
			else
			{
				IconRoot[i].InitDate(almanac.args[i], AlmanacType.SKILL);
			}
		}
	}

	private IEnumerator InitSkillSlow(GameAlmanacCtrl almanac, bool isCanGotIcon)
	{
		for (int i = 0; i < IconRoot.Length; i++)
		{
			if (i >= almanac.args.Count)
			{
				IconRoot[i].HideIcon();
			}
			else
			{
				IconRoot[i].InitDate(almanac.args[i], AlmanacType.SKILL);
			}
			yield return 0;
		}
	}

	public void ButtonGetClick()
	{
		// The handler is subscribed before Award is called, so it is already in place when the
		// callback is raised. It removes itself, so each click refreshes the row once.
		GameAlmanac.Instance.gameAwardAlmanacCallBack += HandlegameAwardAlmanacCallBack;
		GameAlmanac.Instance.Award(almanacID);
	}

	private void HandlegameAwardAlmanacCallBack(string id)
	{
		GameAlmanac.Instance.gameAwardAlmanacCallBack -= HandlegameAwardAlmanacCallBack;
		// The id comes from the callback, and the type from the last InitData call.
		InitData(id, type);
		GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_118));
		GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
	}
}
