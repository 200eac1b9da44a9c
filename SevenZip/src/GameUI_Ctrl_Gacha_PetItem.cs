/*
 * Shows the state of one pet gacha button chosen by _type: free, paying with a running cooldown,
 * or paying with no chances left, plus the first-time gem marker. Init reads the state from
 * ClientBaseConfig. The cooldown case starts RefreshTime, which updates the label each second.
 * When the time runs out, it sets needInit so that the next Update runs Init again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameUI_Ctrl_Gacha_PetItem : MonoBehaviour {
	public GachaType _type;
	
	public GameObject freeObj;
	public GameObject priceObj;
	public GameObject firstGemObj;
	public UILabel coolDownTime;
	/// <summary>
	/// Defers the re-init to the next Update.
	/// </summary>
	private bool needInit;

	public void Release() {
		freeObj = null;
		priceObj = null;
		firstGemObj = null;
	}
	
	void Update() {
		if (needInit) {
			Init();
			needInit = false;
		}
	}
	
	/// <summary>
	/// A state outside the three cases leaves the objects as they are. SetGemState runs in every
	/// case.
	/// </summary>
	public void Init() {
		PetGachaState state = ClientBaseConfig.Instance.GetGachaState(_type);
		switch (state) {
		case PetGachaState.Free:
			SetFreeBuy();
			break;
		case PetGachaState.PayCd:
			SetCdBuy();
			break;
		case PetGachaState.PayNoChance:
			SetNoChanceBuy();
			break;
		default:
			break;
		}
		//需要出现首次许愿次数
		SetGemState();
	}
	
	/// <summary>
	/// Only GOOD and GREAT read a flag; other types keep wasSetting false, so the marker shows.
	/// Nothing happens when firstGemObj is unassigned.
	/// </summary>
	public void SetGemState() {
		if (firstGemObj != null) {
			bool wasSetting = false;
			switch (_type) {
			case GachaType.GOOD:
				wasSetting = ServerGacha.Instance.wasSetting100Li;
				break;
			case GachaType.GREAT:
				wasSetting = ServerGacha.Instance.wasSettingWanLi;
				break;
			default:
				break;
			}
			if (wasSetting) {
				firstGemObj.SetActive(false);
			}else{
				firstGemObj.SetActive(true);
			}
		}
	}
	
	public void SetFreeBuy() {
		freeObj.SetActive(true);
		priceObj.SetActive(false);
		coolDownTime.gameObject.SetActive(true);
		coolDownTime.text=ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10138);
	}
	
	/// <summary>
	/// Each call starts another RefreshTime coroutine, and StopRefreshTime stops all of them.
	/// </summary>
	public void SetCdBuy() {
		freeObj.SetActive(false);
		priceObj.SetActive(true);
		coolDownTime.gameObject.SetActive(true);
		StartCoroutine(RefreshTime(_type));
	}
	
	public void SetNoChanceBuy() {
		freeObj.SetActive(false);
		priceObj.SetActive(true);
		coolDownTime.text=ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10139);
		coolDownTime.gameObject.SetActive(true);
	}
		
	public void SetPriceBuy() {
		freeObj.SetActive(false);
		priceObj.SetActive(true);
	}
	
	public void TimeOver() {
		needInit = true;
	}
	
	/// <summary>
	/// leftTime is checked before each tick, so a time of zero goes straight to TimeOver. type must
	/// be a key in datas.
	/// </summary>
	public IEnumerator RefreshTime(GachaType type) {
		while (GameGacha.Instance.datas[type].leftTime > 0) {
			coolDownTime.text = GameGacha.Instance.datas[type].CoolDown;
			SetGemState();
			yield return new WaitForSeconds(1f);
		}
		TimeOver();
	}
	
	public void StopRefreshTime() {
		StopAllCoroutines();
	}
	
}
