/*
 * Detail popup for one stone. InitData stores the stone and where the popup was opened from, sets
 * which buttons show, then fills the icon, name, quality, level, attribute and description.
 * UpgradeStone and Change close the stone detail UI and open the upgrade screen or the bag.
 * UpgradeStone passes the stored stone and type on.
 */
using UnityEngine;

public class GameUI_Ctrl_GachaStone_Detail : MonoBehaviour {
		public static GameUI_Ctrl_GachaStone_Detail instance;
    public UITexture iconTex;
		public UILabel nameLabel;
		public UILabel levelLabel;
		public UILabel skillLabel;
		public UILabel qualityLabel;
		public UILabel descLabel;
		public UISprite qualityBgSprite;
		public GameObject changeBtObj;
		public GameObject upgradeBtMiddleObj;
		public GameObject upgradeBtRightObj;

		public GameStoneCtrl stone;
		public StoneFromType type;
		
		void Awake() {
			instance = this;
		}

		/// <summary>
		/// Drops the sprite reference.
		/// </summary>
		public void Release() {
			qualityBgSprite = null;
		}
		
	void Start () {
	
	}
	
	void Update () {
	
	}

	/// <summary>
	/// BagChooseStone and unknown types leave the three buttons as they were. The quality is cast
	/// to int for the sprite name, e.g. 2 gives "QualityBG_2".
	/// </summary>
	public void InitData(GameStoneCtrl stone, StoneFromType type) {
		this.stone = stone;
		this.type = type;
		switch (type) {
		case StoneFromType.BagChooseStone:
			break;
		case StoneFromType.BagUpgradeStone:
			upgradeBtMiddleObj.SetActive(true);
			changeBtObj.SetActive(false);
			upgradeBtRightObj.SetActive(false);
			break;
		case StoneFromType.UIStone:
			upgradeBtMiddleObj.SetActive(false);
			upgradeBtRightObj.SetActive(true);
			changeBtObj.SetActive(true);
			break;
		default:
			break;
		}
		iconTex.mainTexture = HxSingleton<HxIO>.Ins.LoadStone(stone.icon);
      nameLabel.text = stone.name;
		nameLabel.color = GameTools.GetSkillColor(stone.quality);
		qualityBgSprite.spriteName = "QualityBG_" + (int)stone.quality;
		levelLabel.text = stone.level+"";
		// The attribute description is followed directly by the value.
		skillLabel.text = GameTools.GetStoneAttributeDesc(stone.type) + stone.val;
		qualityLabel.text = GameTools.GetQualityFont(stone.quality);
		descLabel.text = stone.GetDescInfo();
	}

	public void UpgradeStone() {
		gameObject.SetActive(false);
		GameUI_Detail_Stone.Ins.CloseUI(GameUIType.NONE);
		GameUI_Con_UpgradeStone.Ins.SetData(stone, type);
		GameUI_Con_UpgradeStone.Ins.InstanceUIObj();
	}

	public void CloseDetailPanel() {
		gameObject.SetActive (false);
	}
	
	/// <summary>
	/// Opens the bag in UIStone mode before closing the detail UI.
	/// </summary>
	public void Change(GameStoneCtrl stone) {
		GameUI_Con_Bag_Stone.Ins.SetData(StoneFromType.UIStone);
		GameUI_Con_Bag_Stone.Ins.InstanceUIObj();
		GameUI_Detail_Stone.Ins.CloseUI(GameUIType.NONE);
	}
}
