/*
 * Wraps the gacha stone detail controller: InitData stores the stone, passes it with its source
 * type to GameUI_Ctrl_GachaStone_Detail.instance and opens the panel. The change and upgrade
 * actions are handed to that controller and then raise this panel's events. Closing releases the
 * atlas and the controller, destroys the panel and then unloads unused assets and runs a garbage
 * collection.
 */
using UnityEngine;

public class GameUI_Detail_Stone : GameUI {

	public static GameUI_Detail_Stone Ins;

	public GameStoneCtrl stoneCtrl;

	#region CALLBACK
	public delegate void DetailPanelChangeStoneCallBack();
	public event DetailPanelChangeStoneCallBack detailPanelChangeStoneCallBack;

	public delegate void DetailPanelUpgradeStoneCallBack();
	public event DetailPanelUpgradeStoneCallBack detailPanelUpgradeStoneCallBack;
	#endregion

	void Awake() {
		Ins = this;
	}

	public override void OpenUI (GameUIType _type = GameUIType.NONE)
	{
		base.OpenUI (_type);
	}

	public void InitData(GameStoneCtrl stone, StoneFromType type) {
		stoneCtrl = stone;
		GameUI_Ctrl_GachaStone_Detail.instance.InitData(stone, type);
		OpenUI();
	}

	public override void CloseUI (GameUIType type = GameUIType.NONE)
	{
		base.CloseUI (type);

		// These steps run after the base close: atlas and controller are released, then the object
		// is destroyed, and only then are unused assets unloaded and memory collected.
		GameTools.ReleaseAtlas(this.gameObject);
		GameUI_Ctrl_GachaStone_Detail.instance.Release();
		Destroy(this.gameObject);
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}

	public override void AppearUI()
	{
		base.AppearUI();
	}

	public override void HideUI()
	{
		base.HideUI();
	}

	public void Close() {
		// The callback hub is told before CloseUI tears the panel down.
		GameUI_CallBack.Instance.CloseStoneDetailPanel();
		CloseUI();
	}

	public void DetailPanelChangeStone()
	{
		GameUI_Ctrl_GachaStone_Detail.instance.Change(stoneCtrl);
		if(detailPanelChangeStoneCallBack != null) {
			detailPanelChangeStoneCallBack();
		}
	}
	public void DetailPanelUpgradeStone()
	{
		// A stone with the id "bs107" is refused with the LANG_157 message, and the upgrade and
		// its event are skipped.
		if(stoneCtrl.stoneId.Equals("bs107")){
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER ,ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_157));
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			return;
		}

		GameUI_Ctrl_GachaStone_Detail.instance.UpgradeStone();
		if(detailPanelUpgradeStoneCallBack != null) {
			detailPanelUpgradeStoneCallBack();
		}
	}

	public void DetailPanelClose()
	{
		// Only the controller's panel and the callback hub are closed here; CloseUI is not called,
		// so this object stays alive.
		GameUI_Ctrl_GachaStone_Detail.instance.CloseDetailPanel();
		GameUI_CallBack.Instance.CloseStoneDetailPanel();
	}
}
