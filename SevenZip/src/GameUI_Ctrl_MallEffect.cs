/*
 * Plays the sequence shown after a gacha draw, then offers continue, view and exit actions.
 * InitEffect lowers the bottom menu, turns off city camera control, clears the previous run
 * through Reset, stores the ids and types, and calls StartEffect, which branches on the effect
 * type. For a single pet, control moves through timed Invoke calls and tween callbacks: the ball
 * animation, AfterBallAnimation, the pet scaling in, OnPetScaleFinished, the PlayStars coroutine
 * and finally PlayPetQualityEffect, which shows the buttons. The fields effectType, id and ids are
 * shared state that ContinueGacha, ViewDetail and ExitGacha read later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameUI_Ctrl_MallEffect : MonoBehaviour {

    /// <summary>
    /// Assigned in Awake, so it points to whichever instance woke last.
    /// </summary>
    public static GameUI_Ctrl_MallEffect instance;
    /// <summary>
    /// InitPetTen and AfterPetTen index this list by each id's position, so it needs at least as
    /// many entries as ids has.
    /// </summary>
    public List<GameUI_Ctrl_MallEffect_Item> tenPetItems;
    public Animator ballAnimator;
    public UITexture lightBigTex;
    public UILabel gachaPriceLabel;
    public UILabel petNameLabel;
    public UILabel skillNameLabel;
    public Transform petTransform;
    public GameObject viewBtObj;
    public GameObject exitBtObj;
    public GameObject continueBtObj;
    public GameObject petEffectObj;
    public GameObject petTenObj;
    public GameObject petStarObj;
    public AudioSource myAudio;
    public AudioSource ballAnimationAudio;
    public TweenAlpha shanGuangAlpha0;
    public TweenAlpha shanGuangAlpha1;
    public TweenAlpha shanGuangAlpha2;
    public ParticleSystem skillOncePartSys;
    public Color[] lightColors;
    /// <summary>
    /// Indexed by quality minus one, so quality 1 uses element 0, and a quality of 0 or above
    /// Length throws.
    /// </summary>
    public Color[] skillNameColors;
    public UISprite petAttackTypeSprite;
    public UISprite petNatureTypeSprite;
    /// <summary>
    /// PlayStars reads the first tinySpot entries, so a pet's tinySpot must not exceed this array's
    /// Length.
    /// </summary>
    public TweenScale[] starScales;
    public Material starLightMaterial;
    public Material starBlackMaterial;

    private TweenPosition cameraPos;
    public delegate void ButtonShowOkCallBack();
    /// <summary>
    /// Raised, when it has subscribers, once the result buttons become usable: from
    /// PlayPetQualityEffect, OnQualityAlphaFinished, AfterSkillTenAnimation and the non-Pet branch
    /// of PlayStars.
    /// </summary>
    public event ButtonShowOkCallBack buttonShowOkCallBack;
    private GameObject petObj;
    private GameObject petQuaObj;
    private TweenScale petScale;
    /// <summary>
    /// Set by PlayPet when the Attack clip starts; Update polls it to switch the pet to Idle once
    /// that clip stops.
    /// </summary>
    private bool isPlayingAttack = false;
    private bool isRotating;
    private Animation petAnimation;

    private GachaEffectType effectType;
    private GachaType gachaType;
    private int gachaPrice;
    private int count;
    /// <summary>
    /// Set from ids[0] only in the Pet and SkillOnce branches of StartEffect; other branches leave
    /// the previous value.
    /// </summary>
    private string id;
    private List<string> ids;

    /// <summary>
    /// Calls Release on every ten-pet item, then drops this object's references to the big light
    /// texture and the two type sprites.
    /// </summary>
    public void Release() {
        for (int i = 0; i < tenPetItems.Count; i++) {
            tenPetItems[i].Release();
        }
        lightBigTex = null;
        petAttackTypeSprite = null;
        petNatureTypeSprite = null;
    }

   void Awake() {
        instance = this;   
    }
    
    // Use this for initialization
    void Start () {
    
    }

    /// <summary>
    /// Reset runs before the new state is stored, so the old pet and quality objects are destroyed
    /// and the buttons hidden before StartEffect shows anything. The ids list is stored by
    /// reference.
    /// </summary>
    public void InitEffect(List<string> ids, GachaEffectType effectType, GachaType gachaType) {

        GameUI_DownMenu.Ins.Low();
        // The city camera controller may be absent, so it is null-checked here; ExitGacha and
        // ViewDetail turn it back on with the same check.
        if (CityCameraMoveCtrl.Ins != null) {
            CityCameraMoveCtrl.Ins.CityCameraControl(false);
        }
        Reset();
        this.effectType = effectType;
        this.gachaType = gachaType;
        this.ids = ids;
        SetGachaPrice(gachaType);
        StartEffect();
    }

    /// <summary>
    /// Each later step is scheduled with Invoke by method name, so renaming AfterPetTen,
    /// AfterSkillOnceAnimation or AfterSkillTenAnimation breaks the call without a compile error.
    /// </summary>
    public void StartEffect() {
        shanGuangAlpha2.gameObject.SetActive(false);
        switch (effectType) {
            case GachaEffectType.Pet:
                // Only the first id is shown; an empty list throws ArgumentOutOfRangeException
                // here.
                id = ids[0];
                petEffectObj.SetActive(true);
                petStarObj.SetActive(false);
                petTenObj.SetActive(false);
                lightBigTex.mainTexture = HxSingleton<HxIO>.Ins.LoadOther("petBigLight");
                InitPetObj(id);
                break;
            case GachaEffectType.PetTen:
                petEffectObj.SetActive(false);
                // The coroutine fills one item per frame, well before AfterPetTen reveals their
                // labels and stars 4.3 seconds later.
                StartCoroutine(InitPetTen(ids));
                petTenObj.SetActive(true);
                lightBigTex.gameObject.SetActive(false);
                Invoke("AfterPetTen", 4.3f);
                break;
            case GachaEffectType.SkillOnce:
                id = ids[0];
                petEffectObj.SetActive(false);
                petTenObj.SetActive(false);
                gachaPriceLabel.gameObject.SetActive(false);
                Invoke("AfterSkillOnceAnimation", 2.83f);
                break;
            case GachaEffectType.SkillTen:
                petEffectObj.SetActive(false);
                petTenObj.SetActive(false);
                StartCoroutine(InitSkillTen(ids));
                lightBigTex.gameObject.SetActive(false);
                Invoke("AfterSkillTenAnimation", 5.0f);
                break;
        }
    }

    private void SetSkillOnceLightColor(string id) {
    }

    /// <summary>
    /// Spins the light texture at 75 degrees per second around z; at 60 frames per second each
    /// frame adds 1.25 degrees.
    /// </summary>
    void Update() {
        lightBigTex.transform.Rotate(new Vector3(0f, 0f, 75f * Time.deltaTime));
        if (isPlayingAttack) {
            if (!petAnimation.isPlaying) {
                isPlayingAttack = false;
                petAnimation.Play("Idle");
            }
        }
    }

    /// <summary>
    /// The old pet is deactivated before Destroy because Unity destroys the object only at the end
    /// of the frame; this hides it immediately. AfterBallAnimation follows 2.1 seconds after the
    /// ball starts.
    /// </summary>
    public void InitPetObj(string insId) {
        if (petObj != null) {
            petObj.SetActive(false);
            Destroy(petObj);
        }
        ballAnimator.transform.parent.gameObject.SetActive(true);
        ballAnimator.gameObject.SetActive(true);
        ballAnimationAudio.Play();
        Invoke("AfterBallAnimation", 2.1f);
    }

    public void AfterBallAnimation() {
        PlayShanGuang0();
        PlayPet();
        // Stars are hidden here so PlayStars can reveal them one at a time later.
        foreach (TweenScale starScale in starScales) {
            starScale.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Fades the alpha from 1 to 0 over 1.5 seconds; Reset rewinds the tween to its from value
    /// before Play. The finish handler is added on each play and removes itself in
    /// OnShanGuangFinished, so it runs once per play.
    /// </summary>
    private void PlayShanGuang0() {
        shanGuangAlpha0.gameObject.SetActive(true);
        shanGuangAlpha0.enabled = true;
        shanGuangAlpha0.from = 1f;
        shanGuangAlpha0.to = 0f;
        shanGuangAlpha0.duration = 1.5f;
        shanGuangAlpha0.Reset();
        shanGuangAlpha0.Play(true);
        shanGuangAlpha0.onFinished += OnShanGuangFinished; 
    }

    /// <summary>
    /// Loads the pet model of the card for id, parents it under petTransform and starts its Attack
    /// clip, then sets up a scale tween whose finish leads to OnPetScaleFinished.
    /// </summary>
    private void PlayPet() {
        GameCardCtrl card = GameCards.Instance.dic[id];
        petObj = HxSingleton<HxIO>.Ins.LoadPet(card.data.model);
        petObj.gameObject.name = "TempPet";
        
        petObj.transform.parent = petTransform;
        // Iterating a Transform visits only its direct children, so deeper descendants keep their
        // original layer.
        foreach (Transform lChild in petObj.transform) {
            lChild.gameObject.layer = 25; //here you must specify the layer as an int direct
        }
        petAnimation = petObj.GetComponent<Animation>();
        petAnimation.Play("Attack");
        isPlayingAttack = true;
        float scale = 25f;
        // With scale 25 this sets (45, 50, 45) before the tween takes over.
        petObj.transform.localScale = new Vector3(scale * 1.8f, scale * 2f, scale * 1.8f);
        petObj.transform.localPosition = new Vector3(0f, 0f, -100);
        petObj.transform.localEulerAngles = new Vector3(10f, 137f, 0f);
        petScale = petObj.AddComponent<TweenScale>();
        // The tween shrinks the pet from 100 to 40 on each axis over 0.2 seconds.
        petScale.from = new Vector3(scale * 4f, scale * 4f, scale * 4f);
        petScale.to = new Vector3(scale * 1.6f, scale * 1.6f, scale * 1.6f);
        petScale.duration = 0.2f;
        petScale.onFinished += OnPetScaleFinished;
        petObj.gameObject.SetActive(true);
        // Uses the same 0.2 second delay as petScale, so the ball disappears as the pet reaches
        // its final size.
        Invoke("HideBall", 0.2f);
    }

    private void HideBall() {
        ballAnimator.gameObject.SetActive(false);
    }

    public void OnShanGuangFinished(UITweener tween) {
        shanGuangAlpha0.gameObject.SetActive(false);
        shanGuangAlpha0.onFinished -= OnShanGuangFinished;
    }

    /// <summary>
    /// Sprite names come from the enum values, for example attack type 2 gives "Attack2" and nature
    /// 3 gives "N3". Their parents stay hidden until PlayStars shows them 0.2 seconds later.
    /// </summary>
    public void OnPetScaleFinished(UITweener tweener) {

        //名字
        GameCardCtrl card = GameCards.Instance.dic[id];
        petNameLabel.text = card.data.name;
        petNameLabel.gameObject.SetActive(true);

        petAttackTypeSprite.spriteName = "Attack" + ((int)card.attackType);
        petNatureTypeSprite.spriteName = "N" + ((int)card.nature);
        petAttackTypeSprite.transform.parent.gameObject.SetActive(false);
        petNatureTypeSprite.transform.parent.gameObject.SetActive(false);

        petStarObj.SetActive(true);
        StartCoroutine(PlayStars(card.data.tinySpot, starScales, GachaEffectType.Pet));
    }

    /// <summary>
    /// For the Pet type it waits 0.2 seconds, shows the type icons and waits 0.5 seconds more. Each
    /// star then tweens from (183, 174) down to (61, 58), followed by a 0.2 second wait and a
    /// sound. With three stars, PlayPetQualityEffect begins about 0.7 + 0.6 + 0.5 = 1.8 seconds
    /// after the start. Other types raise buttonShowOkCallBack right after the last star.
    /// </summary>
    IEnumerator PlayStars(int star, TweenScale[] scales, GachaEffectType type) {
        if (type == GachaEffectType.Pet) {
            yield return new WaitForSeconds(0.2f);
            petAttackTypeSprite.transform.parent.gameObject.SetActive(true);
            petNatureTypeSprite.transform.parent.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);
        } 

        for (int i = 0; i < star; i++) {
            TweenScale scale = scales[i];
            scale.from = new Vector3(183f, 174f, 1f);
            scale.to = new Vector3(61f, 58f, 1f);
            scale.enabled = true;
            scale.Reset();
            scale.gameObject.SetActive(true);
            scale.Play(true);
            yield return new WaitForSeconds(0.2f);
            PlayAudio();
        }

        switch (type) {
            case GachaEffectType.Pet:
                yield return new WaitForSeconds(0.5f);
                PlayPetQualityEffect();
                break;
            default:
                if (buttonShowOkCallBack != null) {
                    buttonShowOkCallBack();
                }
                break;
        }
    }

    /// <summary>
    /// Assigning transform.parent keeps the world scale, so the 0.8 set first is the world scale.
    /// The localPosition set after parenting is relative to petTransform.
    /// </summary>
    private void PlayPetQualityEffect() {
        petQuaObj = HxSingleton<HxIO>.Ins.LoadObject("Quality");
        petQuaObj.transform.localScale = new Vector3( 0.8f, 0.8f, 0.8f);
        petQuaObj.transform.parent = petTransform;
        petQuaObj.transform.localPosition = new Vector3(0f, -270f, 0f); 
        QualityManager qualityManager = petQuaObj.GetComponent<QualityManager>();
        GameCardCtrl card = GameCards.Instance.dic[id];
        int qua = card.data.quality;
        // Quality 1 turns on petQuaObjs[0]; the quality must lie between 1 and the array's length.
        qualityManager.petQuaObjs[qua - 1].SetActive(true);
        PlayAudio();
        qualityManager.alphaNormal.enabled = true;
        continueBtObj.SetActive(true);
        viewBtObj.SetActive(true);
        exitBtObj.SetActive(true);
        shanGuangAlpha1.gameObject.SetActive(true);
        shanGuangAlpha1.enabled = true;
        shanGuangAlpha1.from = 0f;
        shanGuangAlpha1.to = 1f;
        shanGuangAlpha1.duration = 0.4f;
        shanGuangAlpha1.Reset();
        shanGuangAlpha1.Play(true);
        if (buttonShowOkCallBack != null) {
            buttonShowOkCallBack();
        }
        // The UI camera must carry a TweenPosition component; the tween slides it 30 units on x
        // and y into (0, 0) at a fixed z of -1000.
        cameraPos = GameUI_MainManager.uiManager.uiCamera.GetComponent<TweenPosition>();
        cameraPos.enabled = true;
        cameraPos.from = new Vector3(-30f, 30f, -1000f);
        cameraPos.to = new Vector3(0f, 0f, -1000f);
        cameraPos.Reset();
        cameraPos.Play(true);
    }

    /// <summary>
    /// Repeats the reveal steps of PlayPetQualityEffect and also shows the pet name; its signature
    /// matches a UITweener finish handler.
    /// </summary>
    public void OnQualityAlphaFinished(UITweener tween) {
        PlayAudio();
        continueBtObj.SetActive(true);
        petNameLabel.gameObject.SetActive(true);
        viewBtObj.SetActive(true);
        exitBtObj.SetActive(true);
        shanGuangAlpha1.gameObject.SetActive(true);
        shanGuangAlpha1.enabled = true;
        shanGuangAlpha1.from = 0f;
        shanGuangAlpha1.to = 1f;
        shanGuangAlpha1.duration = 0.4f;
        shanGuangAlpha1.Reset();
        shanGuangAlpha1.Play(true);
        if (buttonShowOkCallBack != null) {
            buttonShowOkCallBack();
        }
        cameraPos = GameUI_MainManager.uiManager.uiCamera.GetComponent<TweenPosition>();
        cameraPos.enabled = true;
        cameraPos.from = new Vector3(-30f, 30f, -1000f);
        cameraPos.to = new Vector3(0f, 0f, -1000f);
        cameraPos.Reset();
        cameraPos.Play(true);
    }

    /// <summary>
    /// Fills one item from a skill and shows it with its name hidden. The icon and quality textures
    /// come from LoadSkill, for example quality 3 loads "Q_3". Star tweens and the nature sprite
    /// are touched only when the item has star scales.
    /// </summary>
    public void InitSkillOne(GameSkillCtrl skillCtrl, GameUI_Ctrl_MallEffect_Item item) {
        item.iconRender.material.mainTexture = HxSingleton<HxIO>.Ins.LoadSkill(skillCtrl.icon);
        item.qualityRender.material.mainTexture = HxSingleton<HxIO>.Ins.LoadSkill("Q_" + ((int)skillCtrl.quality));
        item.skillNameLabel.text = skillCtrl.name;
        item.skillNameLabel.color = skillNameColors[(int)skillCtrl.quality - 1];
        item.skillNameLabel.gameObject.SetActive(false);
        if (item.starScales != null && item.starScales.Length > 0) {
            foreach (TweenScale starScale in item.starScales) {
                starScale.gameObject.SetActive(false);
            }
            item.natureTypeSprite.spriteName = "N" + ((int)skillCtrl.nature);
            item.natureTypeSprite.gameObject.SetActive(false);
        }
        item.gameObject.SetActive(true);
    }

    public void AfterSkillOnceAnimation() {
        
    }

    IEnumerator InitSkillTen(List<string> ids) {

        yield return 1;
    }

    /// <summary>
    /// Shows exit and continue but keeps the view button hidden before raising
    /// buttonShowOkCallBack.
    /// </summary>
    public void AfterSkillTenAnimation() {
        viewBtObj.SetActive(false);
        exitBtObj.SetActive(true);
        continueBtObj.SetActive(true);
        if (buttonShowOkCallBack != null) {
            buttonShowOkCallBack();
        }
    }

    /// <summary>
    /// For each id it fills item i with the pet name, a colour from skillNameColors, the icon and a
    /// quality texture such as "Q_Lv4" for quality 4. The first tinySpot of six star slots are lit
    /// and the rest blacked out. Names and stars stay hidden until AfterPetTen, and yielding 1
    /// waits one frame per pet.
    /// </summary>
    IEnumerator InitPetTen(List<string> ids) {
        for (int i = 0; i < ids.Count; i++) {
            GameCardCtrl card = GameCards.Instance.dic[ids[i]];
            GameUI_Ctrl_MallEffect_Item item = tenPetItems[i];
            item.skillNameLabel.text = card.data.name;
            item.skillNameLabel.color = skillNameColors[card.data.quality - 1];
            item.iconRender.material.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(card.data.icon);
            item.qualityRender.material.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon("Q_Lv" + card.data.quality);
            for (int j = 0; j < 6; j++) {
                // Star slots are remapped to material slots; with tinySpot 2, materials 0 and 3
                // are lit.
                int materialIndex = GetMapIndex(j);
                if (j < card.data.tinySpot) {
                    item.starRender.materials[materialIndex].mainTexture = HxSingleton<HxIO>.Ins.LoadOther("gk_star");
                } else {
                    item.starRender.materials[materialIndex].mainTexture = HxSingleton<HxIO>.Ins.LoadOther("gk_stark_black");
                }
            }
            item.skillNameLabel.gameObject.SetActive(false);
            item.starRender.gameObject.SetActive(false);
            yield return 1;
        }
        yield return 1;
    }

    /// <summary>
    /// Maps star order to material order: 0→0, 1→3, 2→1, 3→4, 4→2, 5→5. Any other input returns 0.
    /// </summary>
    private int GetMapIndex(int starIndex) {
        int index = 0;
        switch (starIndex) {
            case 0:
                index = 0;
                break;
            case 1:
                index = 3;
                break;
            case 2:
                index = 1;
                break;
            case 3:
                index = 4;
                break;
            case 4:
                index = 2;
                break;
            case 5:
                index = 5;
                break;
        }
        return index;
    }

    /// <summary>
    /// Reveals each filled item's name and stars, then shows exit and continue with view hidden.
    /// </summary>
    public void AfterPetTen() {
        for (int i = 0; i < ids.Count; i++) {
            tenPetItems[i].skillNameLabel.gameObject.SetActive(true);
            tenPetItems[i].starRender.gameObject.SetActive(true);
        }
        viewBtObj.SetActive(false);
        exitBtObj.SetActive(true);
        continueBtObj.SetActive(true);
    }

    /// <summary>
    /// Pet draws go through a confirmation dialog first, while skill draws call GameGacha straight
    /// away.
    /// </summary>
    public void ContinueGacha() {

        switch (effectType) {
            case GachaEffectType.Pet:
            case GachaEffectType.PetTen:
                SetGachaDialog();                
                break;
            case GachaEffectType.SkillOnce:
                GameGacha.Instance.GachaSkill(GameUI_Mall.instance.preSkillGachaIndex);
                break;
            case GachaEffectType.SkillTen:
                GameGacha.Instance.GachaSkillTenTimes();
                break;
        }
    }

    /// <summary>
    /// The price comes from GameUI_Mall's prePetGachaType rather than this object's gachaType.
    /// Replace swaps the single X, so a price of 300 reads "cost 300 diamonds".
    /// </summary>
    private void SetGachaDialog() {
        int needDiamond = GameGacha.Instance.GetGachaPrice(GameUI_Mall.instance.prePetGachaType);
        string message = "This summoning will cost X diamonds, Are you sure ?".Replace("X", needDiamond.ToString());
        
        GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.ALL, message);
        GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
        // Each handler removes both subscriptions, so either answer leaves neither attached and a
        // later dialog starts clean.
        GameUI_Confirm.Ins.clickConfirmCallBack += HandleclickConfirmCallBack;
        GameUI_Confirm.Ins.clickCancelCallBack += HandleclickCancelCallBack;
    }

    private void HandleclickCancelCallBack() {
        GameUI_Confirm.Ins.clickConfirmCallBack -= HandleclickConfirmCallBack;
        GameUI_Confirm.Ins.clickCancelCallBack -= HandleclickCancelCallBack;
    }

    private void HandleclickConfirmCallBack() {
        GameUI_Confirm.Ins.clickConfirmCallBack -= HandleclickConfirmCallBack;
        GameUI_Confirm.Ins.clickCancelCallBack -= HandleclickCancelCallBack;
        // Unsubscribing happens before the draw, so a draw that opens this dialog again does not
        // stack handlers.
        GameGacha.Instance.Gacha(GameUI_Mall.instance.prePetGachaType);
    }

    /// <summary>
    /// Camera control and the mall tab matching effectType are restored before this object is
    /// destroyed; the atlas is released while the object still exists.
    /// </summary>
    public void ExitGacha() {
        if (CityCameraMoveCtrl.Ins != null) {
            CityCameraMoveCtrl.Ins.CityCameraControl(true);
        }
        GameTools.ReleaseAtlas(gameObject);
        gameObject.SetActive(false);
        GameUI_Mall.instance.CloseUI(GameUIType.NONE);
        GameUI_DownMenu.Ins.High();
        GameUI_Con_Mall.Ins.SetOpenType(effectType);
        GameUI_Con_Mall.Ins.InstanceUIObj();
        Destroy(gameObject);
    }

    IEnumerator ExitNew() {
        gameObject.SetActive(false);
        yield return 1;
        GameUI_Mall.instance.CloseUI(GameUIType.NONE);
        yield return 1;
        GameUI_DownMenu.Ins.High();
        GameUI_Con_Mall.Ins.SetOpenType(effectType);
        GameUI_Con_Mall.Ins.InstanceUIObj();
        yield return 1;
        Destroy(gameObject);
    }

    public void InvokeExit() {
        Destroy(gameObject);
    }

    /// <summary>
    /// Performs the same menu and mall-reopen steps as the end of ExitGacha, with no destroy.
    /// </summary>
    public void InvokeOpenMall() {
        GameUI_DownMenu.Ins.High();
        GameUI_Con_Mall.Ins.SetOpenType(effectType);
        GameUI_Con_Mall.Ins.InstanceUIObj();
    }

    public void InvokeCloseMall() {
        GameUI_Mall.instance.CloseUI(GameUIType.NONE);
    }

    /// <summary>
    /// The object is hidden, not destroyed, so the effect can be shown again. The detail view gets
    /// effectType and the current id.
    /// </summary>
    public void ViewDetail() {
        gameObject.SetActive(false);
        GameUI_Mall.instance.ViewGachaDetail(effectType, id);
        if (CityCameraMoveCtrl.Ins != null) {
            CityCameraMoveCtrl.Ins.CityCameraControl(true);
        }
    }

    /// <summary>
    /// Stopping first makes every call restart the clip from its start, so each star gets its own
    /// sound.
    /// </summary>
    public void PlayAudio() {
        if (myAudio.isPlaying) {
            myAudio.Stop();
        }
        myAudio.Play();
    }

    /// <summary>
    /// Tweens are both deactivated and disabled so none keeps running into the next draw; count is
    /// zeroed here.
    /// </summary>
    private void Reset() {
        if (petQuaObj != null) {
            Destroy(petQuaObj);
        }
        if (petObj != null) {
            petObj.SetActive(false);
            Destroy(petObj);
        }
        viewBtObj.SetActive(false);
        continueBtObj.SetActive(false);
        petEffectObj.SetActive(false);
        exitBtObj.SetActive(false);
        shanGuangAlpha0.gameObject.SetActive(false);
        shanGuangAlpha0.enabled = false;
        shanGuangAlpha1.gameObject.SetActive(false);
        shanGuangAlpha1.enabled = false;
        shanGuangAlpha2.gameObject.SetActive(false);
        shanGuangAlpha2.enabled = false;
        count = 0;
        petAttackTypeSprite.transform.parent.gameObject.SetActive(false);
        petNatureTypeSprite.transform.parent.gameObject.SetActive(false);
        petNameLabel.gameObject.SetActive(false);
    }

    private void SetGachaPrice(GachaType gachaType) {
        gachaPrice = GameGacha.Instance.GetGachaPrice(gachaType);
        gachaPriceLabel.text = gachaPrice.ToString();
    }
}
