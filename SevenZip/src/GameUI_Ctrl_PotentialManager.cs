/*
 * Drives a card's potential screen. Init finds the card in GameCards by cardId and shows the owned
 * count of the potential-book item and the room left per stat. It then places the three
 * PotentialPoint markers, has the render draw, loads the pet model and shows the gold cost.
 * SetChange previews a pending allocation on the labels and markers without touching the card's
 * values. cardId must be set before Init, and Init must run before SetChange, because the markers
 * only get their direction and length in Init.
 */
using UnityEngine;

public class GameUI_Ctrl_PotentialManager : MonoBehaviour {
	public string cardId;
	
	public UILabel havePTPotential;
	public UILabel havePDPotential;
	public UILabel haveMDPotential;
	public UILabel havePotentialPoint;
	
	public GameUI_Ctrl_PotentialPoint ptPoint;
	public GameUI_Ctrl_PotentialPoint pdPoint;
	public GameUI_Ctrl_PotentialPoint mdPoint;
	
	public GameUI_Ctrl_PotentialRender render;
	
	public GameObject petModel;
	public GameObject petModelRoot;
	
	public UILabel nowPT;
	public UILabel nowPD;
	public UILabel nowMD;
	
	public UILabel nowPTAdd;
	public UILabel nowPDAdd;
	public UILabel nowMDAdd;
	
	public UILabel needGold;
	
	/// <summary>
	/// Nulls this panel's own references, but keeps the markers and render so their Clear calls can
	/// still run.
	/// </summary>
	public void Clear() {
		havePTPotential 	= null;
		havePDPotential 	= null;
		haveMDPotential 	= null;
		havePotentialPoint 	= null;
		petModel 			= null;
		petModelRoot 		= null;
		nowPT 				= null;
		nowPD 				= null;
		nowMD 				= null;
		nowPTAdd	 		= null;
		nowPDAdd 			= null;
		nowMDAdd 			= null;
		needGold 			= null;
		
		ptPoint.Clear();
		pdPoint.Clear();
		mdPoint.Clear();
		render.Clear();
	}
	
	public void Init() {
		GameCardCtrl card = GameCards.Instance.dic[cardId];
		//潜力书
		if(GameItemData.Instance.datas.ContainsKey("it_ql002"))
		{
			havePotentialPoint.text = GameItemData.Instance.datas["it_ql002"].count.ToString();
		}
		else 
		{
			havePotentialPoint.text = "0";
		}
		
		// Room left per stat is potential minus the current value, so pd_potential 120 with pd 80
		// shows 40.
		havePDPotential.text 	= (card.pd_potential - card.pd).ToString();
		havePTPotential.text 	= (card.pt_potential - card.pt).ToString();
		haveMDPotential.text 	= (card.md_potential - card.md).ToString();
		
		ptPoint.Init(card.pt,card.pt_potential);
		pdPoint.Init(card.pd,card.pd_potential);
		mdPoint.Init(card.md,card.md_potential);
		
		// The markers are placed at their current values before RenderPotential builds the
		// triangle.
		ptPoint.ResetData();
		pdPoint.ResetData();
		mdPoint.ResetData();
		
		render.RenderPotential();
		
		// The model is loaded synchronously and passed straight to the callback.
		LoadPetOKCallBack(HxSingleton<HxIO>.Ins.LoadPet (card.data.model),card.data.model);
		
		nowPT.text = card.pt.ToString();
		nowPD.text = card.pd.ToString();
		nowMD.text = card.md.ToString();
		
		nowPTAdd.enabled = false;
		nowPDAdd.enabled = false;
		nowMDAdd.enabled = false;
		
		// The cost is looked up by the player's level, not the card's.
		needGold.text = ClientPotentialData.Instance.GetPotentialData(GamePlayer.Instance.data.playerLevel).ToString();
	}
	
	/// <summary>
	/// Destroys any earlier model and moves every active transform of the new one, root included,
	/// onto layer 25. It then parents the model to petModelRoot with zero local position, identity
	/// rotation and unit scale.
	/// </summary>
	private void LoadPetOKCallBack(GameObject _obj,string model)
	{
		if(petModel != null)
			Destroy(petModel);
		petModel = _obj;
		Transform[] all = petModel.GetComponentsInChildren<Transform>();
		foreach(Transform item in all)
		{
			item.gameObject.layer = 25;
		}
		petModel.transform.parent = petModelRoot.transform;
		petModel.transform.localPosition = Vector3.zero;
		petModel.transform.localRotation = Quaternion.identity;
		petModel.transform.localScale = new Vector3(1f,1f,1f);
	}
	
	/// <summary>
	/// For each stat, 0 hides the delta label and leaves the value and marker as they were. A
	/// positive delta shows "+n" in red; a negative one keeps its own minus sign and shows in
	/// green. For example, pt 40 with ptAdd 5 shows "+5", a value of 45, and the marker at 45/max.
	/// </summary>
	public void SetChange(int ptAdd,int pdAdd,int mdAdd) {
		if(ptAdd == 0)
		{
			nowPTAdd.enabled = false;
		}
		else if(ptAdd > 0)
		{
			//红色
			nowPTAdd.enabled = true;
			nowPTAdd.text = "+"+ptAdd.ToString();
			nowPTAdd.color = Color.red;
			nowPT.text = (GameCards.Instance.dic[cardId].pt + ptAdd).ToString();
			
			ptPoint.ResetData(ptAdd);
		}
		else 
		{
			//绿色
			nowPTAdd.enabled = true;
			nowPTAdd.text = ptAdd.ToString();
			nowPTAdd.color = Color.green;
			nowPT.text = (GameCards.Instance.dic[cardId].pt + ptAdd).ToString();
			ptPoint.ResetData(ptAdd);
		}
		
		if(pdAdd == 0)
		{
			nowPDAdd.enabled = false;
		}
		else if(pdAdd > 0)
		{
			//红色
			nowPDAdd.enabled = true;
			nowPDAdd.text = "+"+pdAdd.ToString();
			nowPDAdd.color = Color.red;
			nowPD.text = (GameCards.Instance.dic[cardId].pd + pdAdd).ToString();
			pdPoint.ResetData(pdAdd);

		}
		else 
		{
			//绿色
			nowPDAdd.enabled = true;
			nowPDAdd.text = pdAdd.ToString();
			nowPDAdd.color = Color.green;
			nowPD.text = (GameCards.Instance.dic[cardId].pd + pdAdd).ToString();
			pdPoint.ResetData(pdAdd);
		}
		
		if(mdAdd == 0)
		{
			nowMDAdd.enabled = false;
		}
		else if(mdAdd > 0)
		{
			//红色
			nowMDAdd.enabled = true;
			nowMDAdd.text = "+"+mdAdd.ToString();
			nowMDAdd.color = Color.red;
			nowMD.text = (GameCards.Instance.dic[cardId].md + mdAdd).ToString();
			mdPoint.ResetData(mdAdd);
		}
		else 
		{
			//绿色
			nowMDAdd.enabled = true;
			nowMDAdd.text = mdAdd.ToString();
			nowMDAdd.color = Color.green;
			nowMD.text = (GameCards.Instance.dic[cardId].md + mdAdd).ToString();
			mdPoint.ResetData(mdAdd);
		}
	}
}
