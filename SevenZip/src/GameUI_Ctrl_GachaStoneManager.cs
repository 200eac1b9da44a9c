/*
 * Shows the player's stones in a DynamicListManagerBase grid and animates a newly visited stone
 * flying into it. InitStone copies GameStone's list into object data for InitData. SetTweenPos and
 * then PlayTween move tweenTexture from a slot position to the grid's next free column. When the
 * tween ends, OnFinish hides it and rebuilds the list, so the new stone appears and the view moves
 * to the bottom.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUI_Ctrl_GachaStoneManager : DynamicListManagerBase {
	public static GameUI_Ctrl_GachaStoneManager instance;
	public List<GameStoneCtrl> stoneCtrls;
	public Transform[] fromPoses;
	public Transform[] toPoses;
	public TweenPosition tween;
	public UITexture tweenTexture;
	
	/// <summary>
	/// The stone being animated, kept so that OnFinish can use it.
	/// </summary>
	GameStoneCtrl ctrl;
	private Transform tr;
	
	void Awake() {
		base.Awake();
		instance = this;
	}
	
	void Start() {
		tr = transform;
	}
	
	void OnEnable() {
	}

	void Update() {
		DoUpdate();
	}
	
	void LateUpdate() {
		base.LateUpdate();
	}

	/// <summary>
	/// Rereads the whole list on each call, so it picks up stones GameStone added since the last
	/// call.
	/// </summary>
	public void InitStone() {
		stoneCtrls = GameStone.Instance.GetStones();
		List<object> datas = new List<object>();
		foreach (GameStoneCtrl ctrl in stoneCtrls) {
			datas.Add(ctrl);
		}
		InitData(ref datas, CameraState.Bottom, 0);
	}

	/// <summary>
	/// 刷出的时候，调用这个Tween
	/// </summary>
	public void SetTweenPos(int index) {
		// The target column is the stone count modulo horizontalItemCount; for example, 7 stones
		// in rows of 4 land at column 3. toPoses needs horizontalItemCount entries. The tween is
		// reset and left disabled until PlayTween runs.
		tween.from = fromPoses[index].localPosition;
		int currentLine = stoneCtrls.Count % horizontalItemCount;
		tween.to = toPoses[currentLine].localPosition;
		tween.Reset();
		tween.enabled = false;
	}

	/// <summary>
	/// Completion calls OnFinish on this object by name.
	/// </summary>
	public void PlayTween(GameStoneCtrl stone) {
		ctrl = stone;
		tweenTexture.mainTexture = HxSingleton<HxIO>.Ins.LoadStone(stone.icon);
		tweenTexture.gameObject.SetActive(true);
		tween.enabled = true;
		tween.duration = 0.3f;
		tween.eventReceiver = gameObject;
		tween.callWhenFinished = "OnFinish";
		tween.Play(true);
	}
	
	/// <summary>
	/// Raises the finish event.
	/// </summary>
	/// <param name="tween">Tween.</param>
	public void OnFinish(UITweener tween) {
		// Reset and disable first so that the next SetTweenPos starts from a clean tweener.
		tween.Reset();
		tween.enabled = false;
		tween.gameObject.SetActive(false);
		AddOneStone(ctrl);
	}
	
	public void AddOneStone(GameStoneCtrl stone) {
		InitStone();
		MoveToBottom();
	}
	
	/// <summary>
	/// Items are named item1, item2 and so on from the zero-based index. data must be a
	/// GameStoneCtrl and itemObj a GameUI_Ctrl_GameStone_Item, or the casts throw.
	/// </summary>
	public override void SetOneItem (DynamicListItemBase itemObj, object data, int index) {
		base.SetOneItem (itemObj, data, index);
		GameUI_Ctrl_GameStone_Item ecard=(GameUI_Ctrl_GameStone_Item)itemObj;
		GameStoneCtrl _ctrl=(GameStoneCtrl)data;
		ecard.gameObject.SetActive(true);
		ecard.gameObject.name="item"+(index+1);
		ecard.stoneCtrl = _ctrl;
		ecard.levelName.text=_ctrl.name;
		ecard.levelName.color = GameTools.GetSkillColor(_ctrl.quality);
		ecard.levelLabel.text = "LV." + _ctrl.level;
		ecard.levelLabel.gameObject.SetActive(true);
		ecard.iconTex.mainTexture = HxSingleton<HxIO>.Ins.LoadStone(_ctrl.icon);
		ecard.iconTex.gameObject.SetActive(true);

	}
	
	 /// <summary>
	 /// Rows are 1-based. For 10 stones at 4 per row, rows 1 and 2 return 4, row 3 returns 10 % 4 =
	 /// 2, and row 4 returns 0. When the count divides evenly, preCount+1 is above the total, so 0
	 /// is returned first.
	 /// </summary>
	 public int GetRowCount(int rowNum)
    {
		int totalRows=GetTotalRows();
		if(rowNum>totalRows){
			return 0;
		}
		
		int preCount=stoneCtrls.Count/horizontalItemCount;
		if(rowNum==preCount+1){
			return stoneCtrls.Count % horizontalItemCount;
		}else{
			return horizontalItemCount;
		}
    }
	
	/// <summary>
	/// Ceiling of the stone count divided by horizontalItemCount.
	/// </summary>
	private int GetTotalRows()
	{
		if(stoneCtrls.Count%horizontalItemCount==0){
			return stoneCtrls.Count/horizontalItemCount;
		}else{
			return stoneCtrls.Count/horizontalItemCount+1;
		}
	}
}
