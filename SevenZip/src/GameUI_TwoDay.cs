/*
 * Shows the two-day login reward. OnEnable refreshes the page: it hides the after-open object,
 * sets the claim button, and spawns 3D pet models and drop icons from GameCards and the client
 * data tables. GetTwoDayAward sends the first second-day pet id to GameEight. The award callback
 * is subscribed in Awake and removed in CloseUI before the object is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUI_TwoDay : GameUI {
    public static GameUI_TwoDay Ins;

    public GameObject getBtObj;
    public GameObject afterOpenObj;
    public UISprite dropBgSprite;

    public UISprite[] petStars;
    public Transform[] petTransPoses;

    public UITexture dropIconTex;
    public UITexture[] dropTexs;

    public UILabel dropCountLabel;
    public UILabel[] dropCountLabels;
    /// <summary>
    /// Pet models spawned by SetPetInfos; they are destroyed at the start of each refresh and
    /// handed to GameTools in Release.
    /// </summary>
    private List<GameObject> recycleObjs = new List<GameObject>();
    void Awake() {
        Ins = this;
        InitCallBack();
        PlayerUIAnimation();
    }

    public void Release() {
        dropBgSprite = null;
        dropIconTex = null;
        getBtObj = null;
        afterOpenObj = null;
        GameTools.ReleaseUI(petStars);
        GameTools.ReleaseUI(dropTexs);

        if (recycleObjs.Count > 0) {
            GameTools.ReleaseUI(recycleObjs);
        }
    }

    // Use this for initialization
    void Start() {
    }

    /// <summary>
    /// Runs on every activation, so each show reloads the button state, pets and drops.
    /// </summary>
    void OnEnable() {
        OpenUI(GameUIType.NONE);
    }

    /// <summary>
    /// Closes this page, then closes the activity strip if one exists.
    /// </summary>
    public void ClickClose() {
        CloseUI(GameUIType.NONE);
        if (GameUI_TotalHuoDong.Ins != null) {
            GameUI_TotalHuoDong.Ins.Close();
        }
    }

    // Update is called once per frame
    void Update() {
    }

    public override void OpenUI(GameUIType _type) {
        base.OpenUI(_type);
        InitData();
    }

    public override void CloseUI(GameUIType type) {
        base.CloseUI(type);

        // Unsubscribes before Destroy so GameEight no longer calls into this page.
        UnitCallBack();
        GameTools.ReleaseAtlas(gameObject);
        Release();
        Destroy(gameObject);
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    public override void Init() {
        base.Init();
    }

    public override void InitCallBack() {
        base.InitCallBack();
        GameEight.Instance.gameTwoDayAwardOkCallBack += Instance_gameTwoDayAwardOkCallBack;
    }

    public override void UnitCallBack() {
        base.UnitCallBack();
        GameEight.Instance.gameTwoDayAwardOkCallBack -= Instance_gameTwoDayAwardOkCallBack;
    }

    void InitData() {
        afterOpenObj.SetActive(false);
        SetGetButtonState();

        SetPetInfos();
    }

    /// <summary>
    /// The button is shown when the bonus is already claimed or fewer than two days are counted. It
    /// is hidden only when the bonus is unclaimed and twoDayCount is 2 or more; for example,
    /// unclaimed with a count of 1 shows it.
    /// </summary>
    void SetGetButtonState() {
        EightTwoCtrl ctrl = ServerEight.Instance.twoDayBonus;
        if (ctrl.awardTwoDayBonus) {
            getBtObj.SetActive(true);
        }
        else if (ctrl.twoDayCount < 2) {
            getBtObj.SetActive(true);
        }
        else {
            getBtObj.SetActive(false);
        }
    }

    void SetPetInfos() {
        // Destroys the models from the previous refresh so that reopening does not stack them.
        foreach (GameObject oldModel in recycleObjs) {
            Destroy(oldModel);
        }
        recycleObjs.Clear();
        string[] pets = GameCards.Instance.SecondDayPets();
        // Pet i uses petTransPoses[i] and petStars[i], so SecondDayPets must return no more ids
        // than those arrays hold.
        for (int i = 0; i < pets.Length; i++) {
            Debug.Log(pets[i]);
            string cardId = pets[i];
            var ctrl = ClientCardData.Instance.dic[cardId];

            GameObject pet_Model = HxSingleton<HxIO>.Ins.LoadPet(ctrl.model);//创建模型
            // Only the model's direct children move to layer 25; deeper descendants keep their
            // layer.
            foreach (Transform child in pet_Model.transform) {
                child.gameObject.layer = 25;
            }
            pet_Model.transform.parent = petTransPoses[i];//添加模型为ui子类
            pet_Model.transform.localScale = new Vector3(12f, 12f, 12f);//设置模型大小
            pet_Model.transform.eulerAngles = new Vector3(20, 180, 0);
            pet_Model.transform.localPosition = new Vector3(0, -25, -100);//设置模型位置
            pet_Model.SetActive(true);
            int spot = ctrl.tinySpot;
            // Star bar width is 60 per tinySpot, so 3 spots give 180.
            petStars[i].transform.localScale = new Vector3(60 * spot, 60, 0);
            recycleObjs.Add(pet_Model);
        }


        // Drops come from the first pet only, so at least one pet id is required. Drop i fills
        // dropTexs[i] and dropCountLabels[i], with icons index-aligned to drops, and a count of 5
        // reads "X5".
        string dropId = GameCards.Instance.GetSecondDayDrop(pets[0]);
        Debug.Log("dropId:"+dropId);
        ClientDropCtrl[] drops = ClientDropData.Instance.dic[dropId];
        List<Texture> dropIcons = ClientDropData.Instance.GetDropIcon(dropId);
        for (int i = 0; i < drops.Length; i++) {
            var ctrl = drops[i];
            dropTexs[i].mainTexture = dropIcons[i];
            dropCountLabels[i].text = "X" + ctrl.count;
        }

    }

    /// <summary>
    /// Claims with the first second-day pet id; the result arrives through the callback below.
    /// </summary>
    public void GetTwoDayAward() {
        string[] pets = GameCards.Instance.SecondDayPets();
        GameEight.Instance.TwoDayAward(pets[0]);
    }

    void Instance_gameTwoDayAwardOkCallBack() {
        getBtObj.SetActive(true);
    }
}
