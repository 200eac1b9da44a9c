/*
 * Plays the level-up panel as a chain of tweens. InitData records the new level and shows niaoObj.
 * AfterNiaoAppear then lights the background and plays the info tween. When that finishes, the
 * functions opened at that level are loaded into the icon slots and the new-open tween plays,
 * followed by the confirm tween. Close raises leveUpPanelCloseOkCallback, destroys the panel and
 * unloads unused assets, while CloseUI only destroys it.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelUpManager : MonoBehaviour {

	public UILabel nowLevelLabel;

	public UITexture[] iconTexs;

	public UILabel[] nameLabels;

	public TweenPosition infoTwnPos;
	public TweenPosition newOpenTwnPos;
	public TweenPosition confirmTwnPos;
	public GameObject lightBgObj;
	public GameObject upgradeFontObj;
	
	#region 事件;
	public delegate void LeveUpPanelCloseOkCallback();
	public event LeveUpPanelCloseOkCallback leveUpPanelCloseOkCallback;
	#endregion
	
	public GameObject niaoObj;
	/// <summary>
	/// Set by InitData and read once the info tween ends, to fetch the functions opened at that
	/// level.
	/// </summary>
	private int toLevel;
	
	private void OnDestroy() {
		for (int i = 0; i < iconTexs.Length; i++) {
			iconTexs[i] = null;
		}
		infoTwnPos = null;
		newOpenTwnPos = null;
		confirmTwnPos = null;
		lightBgObj = null;
		upgradeFontObj = null;
		niaoObj = null;
	}
	
	public void InitData (int toLevel)
	{
		Debug .Log("InitData");
		nowLevelLabel .text = toLevel.ToString ();
		this.toLevel = toLevel;
		niaoObj .SetActive (true);

		// The light and upgrade text stay hidden until AfterNiaoAppear runs.
		lightBgObj.SetActive(false);
		upgradeFontObj.SetActive (false);
	}

	public void AfterNiaoAppear ()
	{
		//加光亮
		lightBgObj.SetActive(true);
		
		upgradeFontObj.SetActive (true);
		TweenPosition twnPos = this.infoTwnPos;
		twnPos .enabled = true;
		// Each step's handler detaches itself when it runs, so the panel moves forward once per
		// tween.
		twnPos.onFinished += AfterLevelInfoAppear;
		twnPos .Play (true);
	}

	public void AfterLevelInfoAppear (UITweener tweener)
	{
		tweener .onFinished -= AfterLevelInfoAppear;
		List<LevelOpenFunCtrl> funs = ClientLevelUpData.Instance.GetLevelUpOpenFun (this.toLevel);
		for (int i = 0; i < iconTexs .Length; ++i) {
			// A slot is filled only when a function exists for it. Slots past the list's end, or
			// all slots when the list is null, are hidden.
			if (funs != null && i < funs.Count) {
				iconTexs[i].gameObject.SetActive(true);
				nameLabels[i].gameObject.SetActive(true);
				iconTexs [i].mainTexture=HxSingleton<HxIO>.Ins.LoadFunIcon (funs [i].functionIcon);
				iconTexs [i].MakePixelPerfect ();
				nameLabels[i].text=funs[i].functionName;
			} else {
				iconTexs[i].gameObject.SetActive(false);
				nameLabels[i].gameObject.SetActive(false);
			}
		}
		TweenPosition twnPos=this.newOpenTwnPos;
		twnPos.enabled = true;
		twnPos.Play (true);
		twnPos.onFinished+=AfterNewOpenAppear;
	}

	public void AfterNewOpenAppear (UITweener tweener)
	{
		tweener.onFinished -= AfterNewOpenAppear;
		//这个时候才会弹出停止再继续点击的按钮，防止太快绕过等级升级
		TweenPosition twnPos=this.confirmTwnPos;
		twnPos.enabled = true;
		twnPos.Play (true);
	}
	
	/// <summary>
	/// 确定按钮被按下;
	/// </summary>
	public void Close ()
	{
		// The event is raised before Destroy, so GameWin can resume its exp bar while this panel
		// still exists.
		if(leveUpPanelCloseOkCallback!=null){
			leveUpPanelCloseOkCallback();
		}
		Destroy(this.gameObject);
		Resources.UnloadUnusedAssets();
	}
	
	/// <summary>
	/// 关闭当前界面，担当点击获取物品时
	/// </summary>
	public void CloseUI(){
		// No close event is raised here, so a subscriber such as GameWin's progress-bar restart
		// does not run.
		Destroy(this.gameObject);
	}

}
