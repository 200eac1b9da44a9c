/*
 * Fills a card detail window from the card's client data and parents its loaded 3D model under
 * cardPrefabRoot. InitData writes the text, sprites, star bar, skill slots, luck rows and
 * evolution text. It also renames each skill slot's parent object to that skill's id, and
 * ClickDisplaySkillDetail reads the id back from the clicked object. Awake sets Ins, and OnDestroy
 * clears it.
 */
using UnityEngine;

public class GameUI_HandbookCardDetail : MonoBehaviour
{
	public static GameUI_HandbookCardDetail Ins;

	public UILabel label_CardName;

	public UILabel label_CanEvolvable;

	public UILabel label_AptitudeStrength;

	public UILabel label_AptitudeInteligence;

	public UILabel label_AptitudeTrick;

	public UILabel label_AptitudeAttack;

	public UILabel label_AptitudeHp;

	public UILabel label_CardExplain;

	public UILabel[] label_CardLuckName;

	public UILabel[] label_CardLuckContent;

	public UISprite sprite_AttType;

	public UISprite sprite_CardNature;

	public UISprite sprite_CardStar;

	public GameObject cardPrefabRoot;

	public UITexture[] tx_CardSkillIcon;

	public UITexture[] tx_CardSkillQuality;

	public UILabel[] label_CardSkillName;

	private Animation anim;

	private SkinnedMeshRenderer meshRender;

	private void OnDestroy()
	{
		Ins = null;
		sprite_AttType = null;
		sprite_CardNature = null;
		sprite_CardStar = null;
		for (int i = 0; i < tx_CardSkillIcon.Length; i++)
		{
			tx_CardSkillIcon[i] = null;
			tx_CardSkillQuality[i] = null;
		}
		anim = null;
	}

	private void Awake()
	{
		Ins = this;
	}

	public void Close()
	{
		Object.Destroy(base.gameObject);
	}

	public void InitData(string cardId)
	{
		base.gameObject.SetActive(true);
		ClientCardCtrl clientCardCtrl = ClientCardData.Instance.GetClientCardCtrl(cardId);
		label_CardName.text = clientCardCtrl.name;
		// Aptitude numbers are written only when GameAlmanac reports the card as gained; otherwise
		// these labels keep their previous text.
		if (GameAlmanac.Instance.JudgeInGainTotal(cardId))
		{
			label_AptitudeStrength.text = clientCardCtrl.strength.ToString();
			label_AptitudeInteligence.text = clientCardCtrl.intelligence.ToString();
			label_AptitudeTrick.text = clientCardCtrl.artifice.ToString();
			label_AptitudeAttack.text = clientCardCtrl.attack.ToString();
			label_AptitudeHp.text = clientCardCtrl.hp.ToString();
		}
		label_CardExplain.text = clientCardCtrl.desc;
		GameObject petModel = HxSingleton<HxIO>.Ins.LoadPet(clientCardCtrl.model);
		// Assigning transform.parent keeps the world transform, which changes localScale, so the
		// model's own scale is saved here and restored after reparenting.
		Vector3 localScale = petModel.transform.localScale;
		petModel.transform.parent = cardPrefabRoot.transform;
		petModel.transform.localPosition = Vector3.zero;
		petModel.transform.localRotation = Quaternion.identity;
		petModel.transform.localScale = localScale;
		// GetComponentsInChildren includes the root, so every part of the model is put on this
		// window's layer.
		Transform[] childTransforms = petModel.GetComponentsInChildren<Transform>();
		foreach (Transform child in childTransforms)
		{
			child.gameObject.layer = base.gameObject.layer;
		}
		anim = petModel.GetComponent<Animation>();
		sprite_AttType.spriteName = "Att_" + clientCardCtrl.attackType;
		sprite_CardNature.spriteName = "Q_" + clientCardCtrl.nature;
		// Width is 50 per tinySpot at a fixed height of 49, e.g. tinySpot 3 gives 150 by 49.
		sprite_CardStar.transform.localScale = new Vector3(50 * clientCardCtrl.tinySpot, 49f, 1f);
		// The three slot arrays need at least as many entries as skillId; slots past that count
		// are left as they were.
		for (int j = 0; j < clientCardCtrl.skillId.Length; j++)
		{
			ClientSkillCtrl clientSkillCtrl = ClientSkillData.Instance.GetClientSkillCtrl(clientCardCtrl.skillId[j]);
			tx_CardSkillIcon[j].mainTexture = HxSingleton<HxIO>.Ins.LoadSkill(clientSkillCtrl.icon);
			tx_CardSkillQuality[j].mainTexture = HxSingleton<HxIO>.Ins.LoadSkill("Q_" + clientSkillCtrl.quality);
			label_CardSkillName[j].text = clientSkillCtrl.name;
			// ClickDisplaySkillDetail takes the skill id from ob.name, and this name is what it
			// reads.
			tx_CardSkillIcon[j].transform.parent.gameObject.name = clientCardCtrl.skillId[j];
		}
		string[] luck = clientCardCtrl.luck;
		for (int k = 0; k < label_CardLuckName.Length; k++)
		{
			if (k < luck.Length)
			{
				GameLuckCtrl gameLuckCtrl = new GameLuckCtrl();
				gameLuckCtrl.petId = cardId;
				gameLuckCtrl.InitLuck(luck[k]);
				label_CardLuckName[k].text = gameLuckCtrl.luckyName;
				label_CardLuckContent[k].text = gameLuckCtrl.description;
			}
			else
			{
				// Rows past the card's luck list hide their whole parent object instead of showing
				// empty text.
				label_CardLuckName[k].transform.parent.gameObject.SetActive(false);
			}
		}
		if (ClientEvolution.Instance.dic.ContainsKey(cardId))
		{
			label_CanEvolvable.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_71);
		}
		else
		{
			label_CanEvolvable.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_280);
		}
	}

	private void ClickDisplaySkillDetail(GameObject ob)
	{
		// The static skill and needShowChange are assigned before InstanceUIObj, so both are
		// already set when it runs.
		GameUI_Con_Detail_Skill.skill = new GameSkillCtrl
		{
			skillid = ob.name,
			level = 1
		};
		GameUI_Con_Detail_Skill.needShowChange = false;
		GameUI_Con_Detail_Skill.Ins.InstanceUIObj();
	}
}
