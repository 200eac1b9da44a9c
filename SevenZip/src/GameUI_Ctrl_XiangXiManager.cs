/*
 * Fills a pet detail panel for the card whose id is petId in GameCards. Init shows the card's
 * stats, partner names, star bar, luck slots and attribute totals. It then swaps in a magic effect
 * prefab chosen by quality and passes a freshly loaded model to LoadPetOKCallBack. That callback
 * destroys the previous model and parents the new one under petModelRoot. petId must be set before
 * Init, and Clear drops most of the widget and object references.
 */
using System;
using UnityEngine;

public class GameUI_Ctrl_XiangXiManager : MonoBehaviour
{
	/// <summary>
	/// Key into GameCards.Instance.dic; it must be set before Init.
	/// </summary>
	public string petId;

	public UILabel desc;

	public UILabel descPartner;

	public UILabel petName;

	public UILabel level;

	public UILabel stage;

	public UILabel duan;

	public UILabel hp;

	public UILabel attack;

	public UILabel pt;

	public UILabel pdef;

	public UILabel mdef;

	public UILabel str;

	public UILabel ini;

	public UILabel aft;

	/// <summary>
	/// Luck slot arrays read in parallel; Init indexes luckValues by luckNames' length, so
	/// luckValues needs at least as many entries.
	/// </summary>
	public UILabel[] luckNames;

	public UILabel[] luckValues;

	/// <summary>
	/// Model currently shown; destroyed when a new one is loaded.
	/// </summary>
	public GameObject petModel;

	public GameObject petModelRoot;

	/// <summary>
	/// Effect instance currently shown; destroyed and recreated on each Init.
	/// </summary>
	public GameObject petMagic;

	public GameObject petMagicRoot;

	/// <summary>
	/// Width-scaled star bar, 60 units per star.
	/// </summary>
	public UISprite star;

	public UISprite maxStar;

	public void Clear()
	{
		this.desc = null;
		this.petName = null;
		this.level = null;
		this.stage = null;
		this.duan = null;
		this.hp = null;
		this.attack = null;
		this.pt = null;
		this.pdef = null;
		this.mdef = null;
		this.str = null;
		this.ini = null;
		this.aft = null;
		for (int i = 0; i < this.luckNames.Length; i++)
		{
			this.luckNames[i] = null;
		}
		for (int i = 0; i < this.luckValues.Length; i++)
		{
			this.luckValues[i] = null;
		}
		this.petModel = null;
		this.petModelRoot = null;
		this.petMagic = null;
		this.petMagicRoot = null;
		this.star = null;
		this.maxStar = null;
	}

	public void Init()
	{
		GameCardCtrl gameCardCtrl = GameCards.Instance.dic[this.petId];
		// Fight data is prepared before HP, attack and the partner bonuses below are read.
		gameCardCtrl.InitFightData();
		this.desc.text = gameCardCtrl.data.desc;
		this.petName.text = gameCardCtrl.data.name;
		this.petName.color = GameTools.GetSkillColor(gameCardCtrl.quality);
		this.level.text = gameCardCtrl.level.ToString();
		this.stage.text = "+" + gameCardCtrl.stage.ToString();
		this.duan.text = gameCardCtrl.star.ToString();
		this.hp.text = GameFormula.Instance.GetHP(gameCardCtrl).ToString();
		this.attack.text = gameCardCtrl.CardAttackVal.ToString();
		this.pt.text = gameCardCtrl.pt.ToString();
		this.pdef.text = gameCardCtrl.pd.ToString();
		this.mdef.text = gameCardCtrl.md.ToString();
		// Star bar width is 60 per star, so tinySpot 4 gives a scale of 240 by 60.
		this.star.gameObject.transform.localScale = new Vector3(60 * gameCardCtrl.data.tinySpot, 60f, 1f);
		int[] luckyVal = gameCardCtrl.GetLuckyVal();
		string[] partnerList = ClientCardData.Instance.GetPartnerList(gameCardCtrl.cardId);
		string partnerNames = string.Empty;
		int i = 0;
		int partnerCount = partnerList.Length;
		while (i < partnerCount)
		{
			ClientCardCtrl clientCardCtrl = ClientCardData.Instance.dic[partnerList[i]];
			// Each partner name is prefixed with two spaces and colored by its quality.
			partnerNames = partnerNames + "  " + GameTools.GetColorFontEx((QuType)clientCardCtrl.quality, clientCardCtrl.name);
			i++;
		}
		this.descPartner.text = partnerNames;
		if (gameCardCtrl.CanEvolution)
		{
			// When the card can evolve further, a black max-star bar is shown and the current bar
			// shifts left by half the missing width. For 3 of 5 stars the max bar is 300 wide and
			// the current bar moves to x -60.
			int maxStarCount = gameCardCtrl.GetmaxStar();
			if (maxStarCount != gameCardCtrl.data.tinySpot)
			{
				this.maxStar.gameObject.transform.localScale = new Vector3(60 * maxStarCount, 60f, 1f);
				int extraStars = maxStarCount - gameCardCtrl.data.tinySpot;
				this.star.gameObject.transform.localPosition = new Vector3(-60f * extraStars / 2f, 0f, 0f);
				this.maxStar.enabled = true;
				this.maxStar.color = Color.black;
			}
			else
			{
				this.maxStar.enabled = false;
			}
		}
		else
		{
			this.maxStar.enabled = false;
		}
		// Displayed attributes add the fighter's partner bonus to the card's base value.
		this.str.text = (gameCardCtrl.CardStr + gameCardCtrl.fighter.partnerAddStrength).ToString();
		this.ini.text = (gameCardCtrl.CardIni + gameCardCtrl.fighter.partnerAddIntelligence).ToString();
		this.aft.text = (gameCardCtrl.CardAft + gameCardCtrl.fighter.partnerAddArtifice).ToString();
		// The old effect is destroyed first so repeated Init calls do not stack effects.
		if (this.petMagic != null)
		{
			UnityEngine.Object.Destroy(this.petMagic);
		}
		// Prefab path follows quality, so quality 3 loads GameUIPrefab/Magic/Magic3.
		this.petMagic = (UnityEngine.Object.Instantiate(Resources.Load("GameUIPrefab/Magic/Magic" + gameCardCtrl.data.quality.ToString())) as GameObject);
		this.petMagic.transform.parent = this.petMagicRoot.transform;
		this.petMagic.transform.localPosition = new Vector3(-135.4f, -104.6f, 0f);
		this.petMagic.transform.localRotation = Quaternion.identity;
		this.petMagic.transform.Rotate(80.8f, -1.7f, 6.2f);
		this.petMagic.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
		for (int j = 0; j < this.luckNames.Length; j++)
		{
			// Lucks are built on first need, inside the loop.
			if (gameCardCtrl.lucks == null)
			{
				gameCardCtrl.InitLuck();
			}
			// Slots beyond the card's luck count are hidden.
			if (j < gameCardCtrl.lucks.Length)
			{
				this.luckNames[j].enabled = true;
				this.luckValues[j].enabled = true;
				this.luckNames[j].text = gameCardCtrl.lucks[j].showLuckyName;
				this.luckValues[j].text = gameCardCtrl.lucks[j].description;
			}
			else
			{
				this.luckNames[j].enabled = false;
				this.luckValues[j].enabled = false;
			}
		}
		// The model returned by LoadPet is passed straight to the callback.
		this.LoadPetOKCallBack(HxSingleton<HxIO>.Ins.LoadPet(gameCardCtrl.data.model), gameCardCtrl.data.model);
	}

	/// <summary>
	/// Loads the pet O k call back.
	/// 加载宠物成功回调
	/// </summary>
	/// <param name="obj">Object.</param>
	private void LoadPetOKCallBack(GameObject obj, string modelName)
	{
		if (this.petModel != null)
		{
			UnityEngine.Object.Destroy(this.petModel);
		}
		this.petModel = obj;
		// Every transform in the model, the root included, is moved to layer 25.
		Transform[] componentsInChildren = this.petModel.GetComponentsInChildren<Transform>();
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			Transform transform = componentsInChildren[i];
			transform.gameObject.layer = 25;
		}
		// Setting parent keeps the world transform, so the local scale is captured first and
		// reapplied after position and rotation are reset.
		Vector3 localScale = new Vector3(this.petModel.transform.localScale.x, this.petModel.transform.localScale.y, this.petModel.transform.localScale.z);
		this.petModel.transform.parent = this.petModelRoot.transform;
		this.petModel.transform.localPosition = Vector3.zero;
		this.petModel.transform.localRotation = Quaternion.identity;
		this.petModel.transform.localScale = localScale;
	}
}
