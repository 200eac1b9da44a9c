/*
 * Drives the stone visit panel: five visit slots, a ten-times visit, and the animation of the
 * stones received. Buttons call VisitStoneOnce or VisitStoneTenTimes, which ask GameStone to
 * visit. GameStone answers through the two callbacks hooked in OnEnable and unhooked in OnDisable,
 * and each answer starts ShowStones and refreshes the slot colours and prices. gachaIndex is
 * stored at request time and tells the stone manager which slot the flying stone starts from; 5
 * stands for the ten-times button.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameUI_Ctrl_GachaStone : MonoBehaviour {
	public static GameUI_Ctrl_GachaStone instance;
	public UITexture[] itemBearTexs;
	public UISprite[] itemMoneys;
	public UILabel[] priceLabels;
	public Color lightColor;
	public Color blackColor;
	public BoxCollider myCollider;
	
	/// <summary>
	/// Sprite names used for coin and gem prices.
	/// </summary>
	private string itemCoin="yinbiicon";
	private string itemGem="All_Icon_Gem";
	private int gachaIndex;
	private List<GameObject> objs = new List<GameObject>();

	void Awake() {
		instance = this;
	}
	
	void OnEnable() {
		RegisterCallBack();
	}
	
	void OnDisable() {
		UnRegisterCallBack();
	}

	/// <summary>
	/// Turns off the blocking collider, rebuilds the stone list and paints the slots, so GameStone
	/// must already hold current data.
	/// </summary>
	public void Init() {
		myCollider.enabled = false;
		SetStones();
		SetVisitQuaInfo();
	}

	void Update() {
	}
	
	/// <summary>
	/// Loops over exactly five slots, so stv and the three UI arrays need at least five entries. A
	/// slot is lit when stv is above zero. Slot 3 with stv 0 is priced in gems from "visitGem";
	/// every other case is priced in coin from "visitGold", both indexed by slot.
	/// </summary>
	public void SetVisitQuaInfo() {
		int canVisitIndex = GetCanVisitIndex();
		for (int i = 0; i < 5; i++) {
			if (GameStone.Instance.stv[i] > 0) {
				itemBearTexs[i].color = lightColor;
			}else{
				itemBearTexs[i].color = blackColor;
			}
			if (i == 3 && GameStone.Instance.stv[i]==0) {
				itemMoneys[i].spriteName=itemGem;
				priceLabels[i].text = ClientStoneData.Instance.datasProbability["visitGem"][i] + "";
			}else{
				itemMoneys[i].spriteName=itemCoin;
				priceLabels[i].text = ClientStoneData.Instance.datasProbability["visitGold"][i] + "";
			}
		}
	}

	/// <summary>
	/// Returns the slot before the first zero in stv. For example, {1,1,0,0,0} gives 1, a zero at
	/// slot 0 gives -1, and no zero gives 0.
	/// </summary>
	private int GetCanVisitIndex() {
		for (int i = 0; i < GameStone.Instance.stv.Length ; i++) {
			if (GameStone.Instance.stv[i] == 0) {
				return i - 1;
			}
		}
		return 0;
	}

	public void SetStones() {
		GameUI_Ctrl_GachaStoneManager.instance.InitStone();
	}
	
	/// <summary>
	/// The slot comes from the sixth character of the button name, so index 5 must be one digit. A
	/// '2' visits slot 2, which is sent to GameStone as 3. An open slot visits with false. A closed
	/// slot 3, the case priced in gems above, visits with true. Other closed slots do nothing.
	/// </summary>
	public void VisitStoneOnce(GameObject obj) {
		int index = int.Parse(obj.name.Substring(5, 1));
		gachaIndex = index;
		if (IfCanVisit(index)) {
			GameStone.Instance.GameVisitStone(index + 1, false);
		} else if (index == 3) {
			GameStone.Instance.GameVisitStone(index + 1, true);
		}
	}
	
	/// <summary>
	/// 5 is past the five slot indices, and SetTweenPos reads fromPoses[5], so that array needs six
	/// entries.
	/// </summary>
	public void VisitStoneTenTimes() {
		gachaIndex = 5;
		GameStone.Instance.GameVisitStoneTenTimes();
	}
	
	private bool IfCanVisit(int index) {
		if (GameStone.Instance.stv[index] > 0) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Wraps the single stone in a list so that both callbacks share ShowStones. The slots refresh
	/// at once, before the animation ends.
	/// </summary>
	void HandleGameStoneInstancegameVisitStoneOKCallBack (GameStoneCtrl stone)
	{
		List<GameStoneCtrl> stones = new List<GameStoneCtrl>();
		if(!stones.Contains(stone)){
			stones.Add(stone);
		}
		StartCoroutine(ShowStones(stones));
		instance.SetVisitQuaInfo();
	}
	
	void HandleGameStoneInstancegameVisitStoneTenTimesOKCallBack (List<GameStoneCtrl> stones)
	{
		StartCoroutine(ShowStones(stones));
		instance.SetVisitQuaInfo();
	}
	
	/// <summary>
	/// myCollider stays on while stones fly. After a 0.5 s pause one stone starts every 0.5 s, and
	/// the 0.3 s tween ends before the next one begins. Ten stones take about 0.5 + 10 × 0.5 = 5.5
	/// s.
	/// </summary>
	private IEnumerator ShowStones(List<GameStoneCtrl> stones)
	{
		myCollider.enabled=true;
		yield return new WaitForSeconds(0.5f);
		foreach(GameStoneCtrl stone in stones){
			// GameStone has put the stones in allStonesDic already, so the list rebuilt when a
			// tween finishes includes them.
			GameUI_Ctrl_GachaStoneManager.instance.SetTweenPos(gachaIndex);
			GameUI_Ctrl_GachaStoneManager.instance.PlayTween(stone);
			yield return new WaitForSeconds(0.5f);
		}
		myCollider.enabled=false;
	}
	
	/// <summary>
	/// Each += is matched by the -= in UnRegisterCallBack. Pairing them through OnEnable and
	/// OnDisable keeps a re-enabled panel from receiving each callback twice.
	/// </summary>
	public void RegisterCallBack()
    {
       	GameStone.Instance.gameVisitStoneOKCallBack+=HandleGameStoneInstancegameVisitStoneOKCallBack;
		GameStone.Instance.gameVisitStoneTenTimesOKCallBack+=HandleGameStoneInstancegameVisitStoneTenTimesOKCallBack;
    }
	
	public void UnRegisterCallBack()
    {
        GameStone.Instance.gameVisitStoneOKCallBack-=HandleGameStoneInstancegameVisitStoneOKCallBack;
		GameStone.Instance.gameVisitStoneTenTimesOKCallBack-=HandleGameStoneInstancegameVisitStoneTenTimesOKCallBack;
    }
}
