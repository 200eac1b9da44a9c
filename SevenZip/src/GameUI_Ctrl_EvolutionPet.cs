/*
 * Renders one pet card for the evolution screen: name, quality bar, three stats and a 3D model, or
 * ??? placeholders when the result is random. With beNext set it also shows stat changes against
 * the card in preId. The remaining methods show, hide and animate the model root during the
 * evolution sequence.
 */
using UnityEngine;

public class GameUI_Ctrl_EvolutionPet : MonoBehaviour
{
	public UILabel petName;
	public UISprite petQuality;
	public GameObject petModel;
	public GameObject petModelRoot;
	public GameObject ran;
	public UILabel str;
	public UILabel ini;
	public UILabel aft;
	public UILabel addStr;
	public UILabel addIni;
	public UILabel addAft;
	public string cardId;
	public string preId;
	public bool beNext = false;
	public bool beRandow = false;
	
	public void Init()
	{
		ClientCardCtrl cardCtrl = ClientCardData.Instance.dic[cardId];
		// Destroyed first so a repeated Init replaces the model instead of stacking a second one.
		if(petModel != null){
			Destroy(petModel);
		}
		// A random result shows the ran object and loads no model, so no live model is left.
		if(beRandow){
			if(ran != null){
				ran.SetActive(true);
			}
		}else{
			if(ran != null){
				ran.SetActive(false);
			}
			petModel = HxIO.Ins.LoadPet(cardCtrl.model);
			Transform[] trans = petModel.GetComponentsInChildren<Transform>();
			foreach (Transform _tran in trans)
			{
				// GetComponentsInChildren includes the root itself, so the model and every
				// descendant move to layer 25.
				_tran.gameObject.layer = 25;
			}	
			petModel.transform.parent = petModelRoot.transform;
			petModel.transform.localPosition = Vector3.zero;
			petModel.transform.localRotation = Quaternion.identity;
			petModel.transform.localScale = new Vector3(1,1,1);
		}
		if(beRandow){
			petName.text = "???";
			// The width scales with tinySpot; for example, tinySpot 3 gives a 180 by 60 bar. It is
			// set even for random results.
			petQuality.transform.localScale = new Vector3(60 * cardCtrl.tinySpot,60,1);
			str.text = "???";
			ini.text = "???";
			aft.text = "???";
		}else{
			petName.text = cardCtrl.name;
			petQuality.transform.localScale = new Vector3(60 * cardCtrl.tinySpot,60,1);
			str.text = cardCtrl.strength.ToString();
			ini.text = cardCtrl.intelligence.ToString();
			aft.text = cardCtrl.artifice.ToString();
		}
		// Each delta is the next stat minus the previous one; for example, strength 50 to 65 shows
		// red ( + 15) and 50 to 45 shows green (-5). Zero counts as a gain.
		if(beNext)
		{
			ClientCardCtrl preCard = ClientCardData.Instance.dic[preId];
			int preS = preCard.strength;
			int preI = preCard.intelligence;
			int preA = preCard.artifice;
			int addS = cardCtrl.strength - preS;
			int addI = cardCtrl.intelligence - preI;
			int addA = cardCtrl.artifice - preA;
			if(beRandow){
				addStr.text = "[ff0000]( + ???)[-]";
				addIni.text = "[ff0000]( + ???)[-]";
				addAft.text = "[ff0000]( + ???)[-]";
			}else{
				if(addS >= 0){
					addStr.text = "[ff0000]( + " + addS.ToString() + ")[-]";
				}else{
					addStr.text = "[00ff00](" + addS.ToString() + ")[-]";
				}
				if(addI >= 0){
					addIni.text = "[ff0000]( + " + addI.ToString() + ")[-]";
				}else{
					addIni.text = "[00ff00](" + addI.ToString() + ")[-]";
				}
				if(addA >= 0){
					addAft.text = "[ff0000]( + " + addA.ToString() + ")[-]";
				}else{
					addAft.text = "[00ff00](" + addA.ToString() + ")[-]";
				}
			}
		}
	}
	
	public void HideObj()
	{
		petModelRoot.SetActive(false);
	}
	
	public void AppearObj()
	{
		petModelRoot.SetActive(true);
	}
	
	/// <summary>
	/// Needs TweenPosition and TweenScale on petModelRoot; Reset and Play(true) replay each tween
	/// forward from its start.
	/// </summary>
	public void ObjToCenter()
	{
		TweenPosition position = petModelRoot.GetComponent<TweenPosition>();
		TweenScale tweenScale = petModelRoot.GetComponent<TweenScale>();
		position.enabled = true;
		position.Reset();
		position.Play(true);
		
		tweenScale.enabled = true;
		tweenScale.Reset();
		tweenScale.Play(true);
	}
	
	/// <summary>
	/// Needs a loaded petModel whose Animation has Skill and Idle clips; Idle is queued to start
	/// once Skill finishes.
	/// </summary>
	public void AppearInCenter()
	{
		petModelRoot.SetActive(true);
		petModelRoot.transform.localPosition = new Vector3(0,0,-800);
		TweenScale tweenScale = petModel.AddComponent<TweenScale>();
		tweenScale.from = new Vector3(1,1,1);
		tweenScale.from = new Vector3(1.2f,1.2f,1.2f);
		tweenScale.Reset();
		tweenScale.Play(true);
		petModel.GetComponent<Animation>().CrossFade("Skill",0.1f,PlayMode.StopAll);
		petModel.GetComponent<Animation>().CrossFadeQueued("Idle",0.1f,QueueMode.CompleteOthers);
	}
}
