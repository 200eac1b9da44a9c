/*
 * Runs a pet training panel. Init reads the card named by petId from GameCards.Instance.dic and
 * fills the stat labels, the Max caps, the star width and the 3D model. ClickTrain sends a train
 * request and the check callback previews the result, after which OK sends a confirmation whose
 * callback re-runs Init, while Cancel re-runs Init locally. The callbacks only arrive between
 * InitCallBack and UnitCallBack, and petId must be set before Init.
 */
using UnityEngine;

public class GameUI_Ctrl_PetTranManager : MonoBehaviour {
	public string petId;
	public GameUI_Ctrl_TrainCheckBoxManager checkBoxManager;
	public GameObject btn_train;
	public GameObject btn_ok;
	public GameObject btn_cancel;
	public bool beLock;

	public UILabel petName;
	public UILabel petLevel;
	public UILabel petStar;
	public UILabel str;
	public UILabel ini;
	public UILabel aft;
	public UILabel point;
	public UILabel nat;
	public UILabel addStr;
	public UILabel addIni;
	public UILabel addAft;
	public UILabel maxStr;
	public UILabel maxIni;
	public UILabel maxAft;
	public UILabel stage;
	public UISprite star;

	public GameObject petModel;
	public GameObject petModelRoot;

	/// <summary>
	/// Drops the UI references, so Init must not run again until they are reassigned;
	/// checkBoxManager is kept and must still be set for its own Clear call.
	/// </summary>
	public void Clear (){
		btn_train = null;
		btn_ok = null;
		btn_cancel = null;
		petName = null;
		petLevel = null;
		petStar = null;
		str = null;
		ini = null;
		aft = null;
		point = null;
		nat = null;
		addStr = null;
		addIni = null;
		addAft = null;
		petModel = null;
		petModelRoot = null;
		maxStr = null;
		maxIni = null;
		maxAft = null;
		checkBoxManager.Clear ();
	}
	

	public void Init() {
		GameCardCtrl card = GameCards.Instance.dic[petId];
		petName.text = card.data.name;
		petName.color = GameTools.GetSkillColor(card.quality);
		petLevel.text = card.level.ToString ();
		petStar.text = card.star.ToString ();
		str.text = card.strength.ToString ();
		ini.text = card.intelligence.ToString ();
		aft.text = card.artifice.ToString ();
		point.text = GamePlayer.Instance.data.trainPoint.ToString ();
		nat.text = GameTools.GetNatureName (card.nature);
		stage.text = "+" + card.stage.ToString ();
		// The star sprite's width grows with tinySpot, so a tinySpot of 3 gives a width of 180 at
		// a fixed height of 60.
		star.transform.localScale = new Vector3 (60 * card.data.tinySpot, 60, 1);

		// The Max cap is the base stat from ClientCardData plus a level bonus; at level 10 that
		// bonus is 30 for BAI/LV/LAN, 38 for ZI ((int)(12.6+26)) and 49 for CHENG
		// ((int)(16.2+33)). Other qualities leave the Max labels unchanged.
		switch (card.quality) {
		case QuType.BAI:
		case QuType.LV:
		case QuType.LAN:
			maxAft.text = "(Max:" + (ClientCardData.Instance.dic[card.cardId].artifice + (card.level + 20)).ToString () + ")";
			maxIni.text = "(Max:" + (ClientCardData.Instance.dic[card.cardId].intelligence + (card.level + 20)).ToString () + ")";
			maxStr.text = "(Max:" + (ClientCardData.Instance.dic[card.cardId].strength + (card.level + 20)).ToString () + ")";
			break;
		case QuType.ZI:
			maxAft.text = "(Max:" + (ClientCardData.Instance.dic[card.cardId].artifice + (int)( card.level * 1.26f + 26)).ToString () + ")";
			maxIni.text = "(Max:" + (ClientCardData.Instance.dic[card.cardId].intelligence + (int)(card.level * 1.26f + 26)).ToString () + ")";
			maxStr.text = "(Max:" + (ClientCardData.Instance.dic[card.cardId].strength + (int)(card.level * 1.26f + 26)).ToString () + ")";
			break;
		case QuType.CHENG:
			maxAft.text = "(Max:" + (ClientCardData.Instance.dic[card.cardId].artifice + (int)(card.level * 1.62f + 33)).ToString () + ")";
			maxIni.text = "(Max:" + (ClientCardData.Instance.dic[card.cardId].intelligence + (int)(card.level * 1.62f + 33)).ToString () + ")";
			maxStr.text = "(Max:" + (ClientCardData.Instance.dic[card.cardId].strength + (int)(card.level * 1.62f + 33)).ToString () + ")";
			break;
		}

		LoadPetOKCallBack (HxSingleton<HxIO>.Ins.LoadPet (card.data.model), card.data.model);

		btn_train.SetActive (true);
		btn_ok.SetActive (false);
		btn_cancel.SetActive (false);

		CheckFull (card);
		addStr.enabled = true;
		addStr.text = GameTools.GetColorFont(QuType.PEIYANG_GREEN, "+0");
		addIni.enabled = true;
		addIni.text = GameTools.GetColorFont(QuType.PEIYANG_GREEN, "+0");
		addAft.enabled = true;
		addAft.text = GameTools.GetColorFont(QuType.PEIYANG_GREEN, "+0");
	}
	/// <summary>
	/// Replaces any current model, so only one pet is shown under petModelRoot at a time, with its
	/// position and rotation reset and a scale of 0.6.
	/// </summary>
	private void LoadPetOKCallBack(GameObject _obj,string model){
		if (petModel != null) {
			Destroy (petModel);
		}
		petModel = _obj;
		petModel.transform.parent = petModelRoot.transform;
		petModel.transform.localPosition = new Vector3 (0,0,0);
		petModel.transform.localRotation = Quaternion.identity;
		petModel.transform.localScale = new Vector3 (0.6f,0.6f,0.6f);
		// GetComponentsInChildren includes the root's own Transform, so the model and every
		// descendant move to layer 25.
		Transform[] l_TransArr = petModel.GetComponentsInChildren<Transform>();
		foreach ( Transform child in l_TransArr )
		{
			child.gameObject.layer = 25;
		}
	}
	/// <summary>
	/// Each call adds another subscription, so a second call without UnitCallBack makes every
	/// callback run twice; keep the two calls paired.
	/// </summary>
	public void InitCallBack(){
		GameCards.Instance.gameCheckTrainOKCallBack += CheckTrainOKCallBack;
		GameCards.Instance.gameConfirmTrainOKCallBack += ConfirmTrainOKCallBack;
	}
	public void UnitCallBack(){
		GameCards.Instance.gameCheckTrainOKCallBack -= CheckTrainOKCallBack;
		GameCards.Instance.gameConfirmTrainOKCallBack -= ConfirmTrainOKCallBack;
	}

	public void ChangeBtnToTrain(){
		btn_train.SetActive (true);
		btn_ok.SetActive (false);
		btn_cancel.SetActive (false);
	}
	public void ChangeBtnToConfirm(){
		btn_train.SetActive (false);
		btn_ok.SetActive (true);
		btn_cancel.SetActive (true);
	}

	public void ClickTrain(){
		CheckTrain ();
	}
	/// <summary>
	/// While beLock is true, OK and Cancel are ignored.
	/// </summary>
	public void ClickOK(){
		if (!beLock) {
			ConfirmTrain ();
		}
	}
	public void ClickCancel(){
		if (!beLock) {
			CancelTrain ();
		}
	}

	/// <summary>
	/// The checkbox order is the reverse of the request index: nowIndex 0 sends 3, 1 sends 2, 2
	/// sends 1, and any other value sends 0.
	/// </summary>
	private void CheckTrain(){
		int index = 0;
		if (checkBoxManager.nowIndex == 0) {
			index = 3;
		} else if (checkBoxManager.nowIndex == 1) {
			index = 2;
		} else if (checkBoxManager.nowIndex == 2) {
			index = 1;
		} else {
			index = 0;
		}
		GameCards.Instance.CheckTrainCard (index, petId);
	}
	/// <summary>
	/// The stat labels show a preview made of the card's stored value plus the returned delta, for
	/// example strength 50 with a delta of -4 shows 46; the stored card values stay unchanged until
	/// the training is confirmed.
	/// </summary>
	private void CheckTrainOKCallBack(string cardId, int strength, int intelligence, int artifice){
		GameCardCtrl card = GameCards.Instance.dic [cardId];
		str.text = (card.strength + strength).ToString ();
		ini.text = (card.intelligence + intelligence).ToString ();
		aft.text = (card.artifice + artifice).ToString ();
		checkBoxManager.Reset ();


		// A negative delta is drawn in the green colour and a positive one in red; a zero delta
		// leaves the label exactly as Init last set it.
		if (strength < 0) {
			addStr.enabled = true;
			addStr.text =  GameTools.GetColorFont(QuType.PEIYANG_GREEN, strength.ToString());
		}else if (strength > 0) {
			addStr.enabled = true;
			addStr.text =  GameTools.GetColorFont(QuType.PEIYANG_RED, strength.ToString());
		}
		if (intelligence < 0) {
			addIni.enabled = true;
			addIni.text =  GameTools.GetColorFont(QuType.PEIYANG_GREEN, intelligence.ToString());
		}else if(intelligence > 0){
			addIni.enabled = true;
			addIni.text =  GameTools.GetColorFont(QuType.PEIYANG_RED, intelligence.ToString());
		}
		if (artifice < 0) {
			addAft.enabled = true;
			addAft.text =  GameTools.GetColorFont(QuType.PEIYANG_GREEN, artifice.ToString());
		}else if(artifice > 0){
			addAft.enabled = true;
			addAft.text =  GameTools.GetColorFont(QuType.PEIYANG_RED, artifice.ToString());
		}


		ChangeBtnToConfirm ();
		// The train point total is shown again because the check request may have used some
		// points.
		point.text = GamePlayer.Instance.data.trainPoint.ToString ();
	}

	public void ConfirmTrain(){
		GameCards.Instance.ConfirmTrain (petId);
	}
	/// <summary>
	/// Rebuilds the whole panel from the card, which is looked up again by petId rather than taken
	/// from the card argument.
	/// </summary>
	private void ConfirmTrainOKCallBack(GameCardCtrl card){
		Init ();
		ChangeBtnToTrain ();
		beLock = false;
	}

	public void CancelTrain(){
		Init ();
		ChangeBtnToTrain ();
		beLock = false;
	}

	/// <summary>
	/// A stat counts as full only when it exactly equals the cap shown as Max. Values on either
	/// side of that hide the label.
	/// </summary>
	public void CheckFull(GameCardCtrl card){
		if (card.strength == ClientCardData.Instance.dic [card.cardId].strength + CapBonus (card)) {
			addStr.enabled = true;
			addStr.text = GameTools.GetColorFont(QuType.PEIYANG_RED, "满");
		} else {
			addStr.enabled = false;
		}
		if (card.intelligence == ClientCardData.Instance.dic [card.cardId].intelligence + CapBonus (card)) {
			addIni.enabled = true;
			addIni.text = GameTools.GetColorFont(QuType.PEIYANG_RED, "满");
		} else {
			addIni.enabled = false;
		}
		if (card.artifice == ClientCardData.Instance.dic [card.cardId].artifice + CapBonus (card)) {
			addAft.enabled = true;
			addAft.text = GameTools.GetColorFont(QuType.PEIYANG_RED, "满");
		} else {
			addAft.enabled = false;;
		}
	}

	/// <summary>
	/// Any quality other than ZI and CHENG uses level + 20, so a level 7 card gets a bonus of 27.
	/// </summary>
	private int CapBonus(GameCardCtrl card){
		switch (card.quality) {
		case QuType.ZI:
			return (int)(card.level * 1.26f + 26);
		case QuType.CHENG:
			return (int)(card.level * 1.62f + 33);
		default:
			return card.level + 20;
		}
	}
}
