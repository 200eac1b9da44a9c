/*
 * Drives one pet slot of the inheritance window, either the main or the deputy pet, chosen by
 * type. Init blanks the labels and calls LoadPet, which rebuilds the 3D model and stat labels from
 * cardId and insId, or shows the add icon when the slot is empty. OnClickChoosePet hides
 * GameUI_Inherit and opens the shared pet chooser. The chooser's done or cancel callback shows the
 * window again; on done it stores the picked ids and mirrors them into GameCards. OnDestroy clears
 * both shared ids.
 */
using UnityEngine;

public class GameUI_Ctrl_InheritPet : MonoBehaviour {


    private GameUI_Inherit manager;

	/// <summary> 主宠还是副宠 </summary>
    public enum PetEnum
    {
        Main,
        Deputy
    }
	/// <summary> 是主宠还是副宠 </summary>
    public PetEnum type = PetEnum.Main;
	/// <summary> 宠物姓名 </summary>
	public UILabel petName;
	/// <summary> 宠物段阶 </summary>
	public UILabel petDuan;
	/// <summary>
	/// Hidden by Init and shown again only at the end of LoadPet, so it is visible only while a pet
	/// is loaded.
	/// </summary>
	public GameObject petDuanPic;
	/// <summary> 宠物模型 </summary>
	public GameObject petModel;

	/// <summary> 宠物模型挂载点 </summary>
	public GameObject petModelRoot;

	/// <summary> 增加图标 </summary>
	public UITexture addTexture;
	

	/// <summary>
	/// Base strength, intelligence and artifice, read from the card's static data in LoadPet.
	/// </summary>
	public UILabel str;
	public UILabel ini;
	public UILabel aft;
	
	/// <summary>
	/// Bonus values for the same three stats, read from the owned card instance (GameCards) rather
	/// than the static card data.
	/// </summary>
	public UILabel addStr;
	public UILabel addIni;
	public UILabel addAft;

    /// <summary> 当前显示宠物的insId </summary>
    public string insId = string.Empty;
    /// <summary> 宠物的CardId </summary>
    public string cardId = string.Empty;

	/// <summary>
	/// Clears every label first, so an empty slot shows blanks: LoadPet returns early in that case
	/// without writing them.
	/// </summary>
	public void Init() {
		str.text = string.Empty;		
		ini.text = string.Empty;
		aft.text = string.Empty;

		addStr.text = string.Empty;		
		addIni.text = string.Empty;
		addAft.text = string.Empty;

        petName.text = string.Empty;
        petDuan.text = string.Empty;
        petDuanPic.gameObject.SetActive(false);

		LoadPet();
	}

	void Update() {
	}

	/// <summary> 是否为空挂载 </summary>
	public bool IsEmpty()
	{
		// Emptiness is judged only by cardId; insId is not checked, so both are set and cleared
		// together elsewhere.
		return string.IsNullOrEmpty(cardId);
	}

	/// <summary> 读取宠物模型 </summary>
	public void LoadPet()
	{
		// Destroys the model from the previous call so repeated loads do not stack models under
		// petModelRoot.
		if(petModel != null)
		{
			Destroy(petModel);
			petModel = null;
		}

		if(IsEmpty())
		{
            addTexture.gameObject.SetActive(true);
			return;
		}
        addTexture.gameObject.SetActive(false);
        // Both lookups use the current ids, so cardId and insId must refer to the same owned pet
        // before LoadPet runs.
        ClientCardCtrl cardCtrl = ClientCardData.Instance.dic[cardId];
        GameCardCtrl gameCard = GameCards.Instance.dic[insId];

        petModel = HxSingleton<HxIO>.Ins.LoadPet(cardCtrl.model);
        Transform[] transforms = petModel.GetComponentsInChildren<Transform>();
        // Moves every transform in the model hierarchy, children included, onto layer 25, not just
        // the root.
        foreach (Transform transform in transforms)
        {
			transform.gameObject.layer = 25;
        }

		// Resets local position, rotation and scale after parenting, so the model sits exactly on
		// the mount point whatever transform the loader gave it.
		petModel.transform.parent = petModelRoot.transform;
        petModel.transform.localPosition = Vector3.zero;
        petModel.transform.localRotation = Quaternion.identity;
        petModel.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

		str.text = cardCtrl.strength.ToString();
		ini.text = cardCtrl.intelligence.ToString();
		aft.text = cardCtrl.artifice.ToString();

		addStr.text = gameCard.AddStr.ToString();
		addIni.text = gameCard.AddIni.ToString();
		addAft.text = gameCard.AddAft.ToString();

		petName.text = cardCtrl.name;
		petDuan.text = gameCard.baseStar.ToString();
		petDuanPic.gameObject.SetActive(true);
	}

	/// <summary>
	/// Sets the chooser's static bag type from this slot's role, limits the choice to one pet,
	/// opens the chooser and subscribes to its result before hiding the inherit window.
	/// </summary>
	public void OnClickChoosePet()
	{
        if (type == PetEnum.Main)
        {
            Debug.Log("Open Main");
            GameUI_Con_Choose_Pet.bagType = PetBagType.INHERITMAIN;
        }
        else
        {
            Debug.Log("Open DEPUTY");
            GameUI_Con_Choose_Pet.bagType = PetBagType.INHERITDEPUTY;
        }
        GameUI_Con_Choose_Pet.removeList.Clear();

        GameUI_GamePetChoose.maxChooseCount = 1;
        GameUI_Con_Choose_Pet.Ins.InstanceUIObj();
        GameUI_GamePetChoose.instance.choosePetOverCallBack += OnChoosePetCallBack;
        GameUI_GamePetChoose.instance.choosePetCancelCallBack += OnChoosePetCancel;
        // Only the window's first child is deactivated, so this component stays alive to receive
        // the chooser callbacks.
        GameUI_Inherit.Ins.HideUI();
	}

    /// <summary> 计算技段减少技能分 </summary>
    public void GetSkillDuanStr()
    {
        GameCardCtrl selfCard = GameCards.Instance.dic[insId];
        selfCard.InitFightData();
        GameCardCtrl selfNewCard = (GameCardCtrl)selfCard.Clone();
        selfNewCard.baseStar = 1;
        selfNewCard.InitFightDataNew();
        int skillDuanStr = selfCard.CardAllFightPoint - selfNewCard.CardAllFightPoint;
    }

	public void OnChoosePetCallBack(string insID){
		// Unsubscribes from both events first, so a later chooser session does not call this slot
		// again.
		GameUI_GamePetChoose.instance.choosePetOverCallBack -= OnChoosePetCallBack;
        GameUI_GamePetChoose.instance.choosePetCancelCallBack -= OnChoosePetCancel;
        

        GameUI_Inherit.Ins.AppearUI();
        this.insId = insID;
        this.cardId = GameCards.Instance.dic[insID].cardId;
        Debug.Log("cardID:" + this.cardId);
        // Runs after insId and cardId are set, so LoadPet shows the newly chosen pet.
        Init();



        if (type == PetEnum.Main)
        {
            GameCards.Instance.inheritMainPetInsID = insID;
        }
        else
        {
            GameCards.Instance.inheritDeputyPetInsID = insID;
        }

        // Resets the shared bag type after both done and cancel, so later chooser uses get the
        // normal pet bag.
        GameUI_Con_Choose_Pet.bagType = PetBagType.PETBAG;
	}

    public void OnChoosePetCancel()
    {
        GameUI_Inherit.Ins.AppearUI();
        GameUI_Con_Choose_Pet.bagType = PetBagType.PETBAG;
        Debug.Log("Cancel");
    }

    /// <summary> 成功传承，如果为副宠重置 </summary>
    public void OnInheritSuccessHandler()
    {
        // Only the deputy slot is reset; the main pet keeps its selection after a successful
        // inheritance.
        if (type == PetEnum.Deputy)
        {
			GameCards.Instance.inheritDeputyPetInsID = string.Empty;
            this.insId = string.Empty;
            this.cardId = string.Empty; 
        }
    }

    /// <summary>
    /// Clears both shared ids, not just this slot's, so no selection outlives the window.
    /// </summary>
    public void OnDestroy()
    {
        GameCards.Instance.inheritMainPetInsID = string.Empty;
        GameCards.Instance.inheritDeputyPetInsID = string.Empty;
    }
}
