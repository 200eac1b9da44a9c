/*
 * Fills the pet summary panel from the card: name, stats, stage, level and skill details. It also
 * loads a fresh 3D model and parents it under petModelRoot.
 */
using UnityEngine;

public class GameUI_Ctrl_Stage_Pet : MonoBehaviour
{
	public UILabel petName;
	public UISprite star;
	public UILabel str;
	public UILabel ini;
	public UILabel aft;
	public UILabel stage;
	public UILabel level;
	public UISprite skillQualitySprite;
	public UITexture icon;
	public UILabel skillName;
	public UILabel skillLevel;
	public UILabel skillQuality;
	
	public GameObject petModel;
	public GameObject petModelRoot;
	
	public string id;
	
	public void Init()
	{
		GameCardCtrl ctrl = GameCards.Instance.dic[id];
		petName.text = ctrl.data.name;
		// The star sprite's width scales with tinySpot at 60 units per star, so 3 gives 180.
		star.transform.localScale = new Vector3(60.0f * ctrl.data.tinySpot, 60.0f, 1.0f);
		str.text = ctrl.strength.ToString();
		ini.text = ctrl.intelligence.ToString();
		aft.text = ctrl.artifice.ToString();
		stage.text = ctrl.stage.ToString();
		skillQualitySprite.spriteName = "Quality_" + ((int)ctrl.skill.quality);
		icon.mainTexture = HxIO.Ins.LoadSkill((ctrl.skill.icon));
		skillName.text = ctrl.skill.name;
		skillLevel.text = ctrl.star.ToString();
		skillQuality.text = GameTools.GetQualityFont(ctrl.skill.quality);
		// Destroys the model left by a previous Init, so repeated calls don't stack models.
		if(petModel != null)
		{
			Destroy(petModel);
		}
		petModel = HxIO.Ins.LoadPet(ctrl.data.model);
		Transform[] list = petModel.GetComponentsInChildren<Transform>();
		foreach(Transform temp in list)
		{
			temp.gameObject.layer = 25;
		}
		petModel.transform.parent = petModelRoot.transform;
		petModel.transform.localPosition = Vector3.zero;
		petModel.transform.localRotation = Quaternion.identity;
		petModel.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		level.text = ctrl.level.ToString();
	}
	
	/// <summary>
	/// Drops the references only; the model object is not destroyed here.
	/// </summary>
	public void Clear()
	{
		petName = null;
		star = null;
		petModel = null;
		petModelRoot = null;
	}
}
