/*
 * Runs the melt screen, which has two tabs picked by the static melt flag. On the melt tab up to
 * five pets go into slots and are traded for crystals and seeds; the melt-down tab takes one pet.
 * Picks come from the shared chooser through three handlers, and each handler removes all three.
 * GameCards answers through MeltCallBack and MeltDownCallBack. choosePets and pets share indices,
 * and getCrystal holds a running crystal total that each add or cancel updates.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameUI_Melt : GameUI {
    /// <summary>
    /// Picks the tab Awake opens: true opens the melt tab, false the melt-down tab.
    /// </summary>
    public static bool melt;

    public GameUI_Ctrl_MeltPet[] pets;

    /// <summary>
    /// Five entries that mirror the slots in pets by index; null means the slot is empty.
    /// </summary>
    public GameCardCtrl[] choosePets;

    public GameObject help;

    public GameUI_Ctrl_Result result;

    public UILabel nowCrystal;

    public GameUI_Ctrl_MeltPet downPets;

    public GameUI_Ctrl_BiaoQian biaoQian_Melt;

    public GameUI_Ctrl_BiaoQian biaoQian_MeltDown;

    public UITexture mSecretShop;
    public UISprite mSecretBG;

    public UILabel getCrystal;

    public GameObject meltObj;

    public GameObject downObj;

    public GameObject hide;

    private GameObject effObj;

    /// <summary>
    /// Stays empty until a melt-down pet is picked, and ClickMeltDown does nothing while it is
    /// empty.
    /// </summary>
    public string nowDownId = string.Empty;

    private MeltFeedBack feed;

    public void DoDis()
    {
        // Runs every frame from Update, so the secret shop parts follow GetVipLock.
        mSecretShop.enabled = PELTERIA_Helper.GetVipLock();
        mSecretBG.enabled = PELTERIA_Helper.GetVipLock();
    }

    void Awake()
    {
        Init();
        InitCallBack();

        nowCrystal.text = GamePlayer.Instance.data.crystal.ToString();

        if (melt)
        {
            ClickMeltBiaoQian();
        }
        else
        {
            ClickDownBiaoQian();
        }

        PlayerUIAnimation();
    }

    public override void Init()
    {
        // Replaces the chosen array and returns every slot to its empty look. ShowResult calls
        // this again so the next melt starts empty.
        choosePets = new GameCardCtrl[5];

        for (int i = 0; i < pets.Length; i++)
        {
            pets[i].Init();
        }
    }

    /// <summary>
    /// 释放对象
    /// </summary>
    void Clear()
    {
        for (int i = 0; i < pets.Length; i++)
        {
            pets[i].Clear();
        }

        // Nulls and then empties the shared HxIO ICON list, which affects any other user of that
        // list.
        for (int i = 0; i < HxSingleton<HxIO>.Ins.ICON.Count; i++)
        {
            HxSingleton<HxIO>.Ins.ICON[i] = null;
        }

        HxSingleton<HxIO>.Ins.ICON.Clear();
    }

    /// <summary>
    /// 关闭
    /// </summary>
    public override void CloseUI(GameUIType type) {
        Close();
    }

    /// <summary>
    /// 隐藏UI body
    /// </summary>
    public override void HideUI() {
        // Only the first child is hidden, so this object stays active and its Update and event
        // handlers keep running while the chooser is open.
        gameObject.transform.GetChild(0).gameObject.SetActive(false);
    }

    /// <summary>
    /// 显示UI body
    /// </summary>
    public override void AppearUI() {
        gameObject.transform.GetChild(0).gameObject.SetActive(true);
    }

    public override void InitCallBack() {
        GameCards.Instance.gameMeltOKCallBack += MeltCallBack;
        GameCards.Instance.gameMeltDownOKCallBack += MeltDownCallBack;
    }

    public override void UnitCallBack() {
        GameCards.Instance.gameMeltOKCallBack -= MeltCallBack;
        GameCards.Instance.gameMeltDownOKCallBack -= MeltDownCallBack;
    }

    public void ClickClose()
    {
        CloseUI(GameUIType.NONE);
    }

    void Close()
    {
        Clear();
        Destroy(gameObject);
    }

    public void ClickMelt()
    {
        // Ids of filled slots become keys with null values, and Dictionary.Add throws if the same
        // id is in two slots. With no pets, a LANG_240 prompt is shown instead of a request.
        Dictionary<string, string> list = new Dictionary<string, string>();
        foreach (GameCardCtrl item in choosePets)
        {
            if (item != null)
            {
                list.Add(item.id, null);
            }
        }
        if (list.Keys.Count != 0)
        {
            GameCards.Instance.Melt(list);
        }
        else
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_240));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
        }
    }

    public void CheckCrystal()
    {
    }

    public void ClickConfirm()
    {
        // Drops its own confirm handler first, then sends whatever is chosen without checking for
        // an empty choice.
        GameUI_Confirm.Ins.clickConfirmCallBack -= ClickConfirm;
        Dictionary<string, string> list = new Dictionary<string, string>();
        foreach (GameCardCtrl item in choosePets)
        {
            if (item != null)
            {
                list.Add(item.id, null);
            }
        }
        GameCards.Instance.Melt(list);
    }

    public void ClickShop()
    {
        CloseUI(GameUIType.NONE);
        GameUI_Con_Activity_MysteryShop.Ins.InstanceUIObj();
    }

    /// <summary>
    /// 自动填充
    /// </summary>
    public void ClickAutoAddPet()
    {
        List<GameCardCtrl> list = GameCards.Instance.AutoGetMeltCard();
        if (list.Count == 0)
        {
            GameUI_Con_Other_FastTurn.type = FastTurnType.PetNotEnough;
            GameUI_Con_Other_FastTurn.Ins.InstanceUIObj();
            return;
        }
        int count = 0;
        // The first five cards fill the slots in order, and later slots are emptied. getCrystal
        // becomes the sum of their crystal values, so cards worth 10, 20 and 30 show 60.
        for (int i = 0; i < 5; i++)
        {
            if (list.Count > i)
            {
                choosePets[i] = list[i];
                pets[i].AddPet(list[i].id);
                if (list[i].id != null && !list[i].id.Equals(string.Empty) && GameCards.Instance.dic.ContainsKey(list[i].id))
                {
                    count += ClientCardData.Instance.GetClientCardCtrl(GameCards.Instance.dic[list[i].id].cardId).crystal;
                }
            }
            else
            {
                choosePets[i] = null;
                pets[i].RemovePet();
            }
        }
        getCrystal.text = count.ToString();
    }

    public void ClickHelp()
    {
        help.SetActive(true);
    }
    public void CloseHelp()
    {
        help.SetActive(false);
    }

    public void ClickAddPet()
    {
        // Sets the chooser's shared static options before opening it: the melt bag, up to five
        // picks and the ids already in slots.
        GameUI_Con_Choose_Pet.bagType = PetBagType.MELT;
        GameUI_Con_Choose_Pet.removeList = new Dictionary<string, string>();
        GameUI_Con_Choose_Pet.maxChooseCount = 5;
        GameUI_Con_Choose_Pet.haveChooseDic = new Dictionary<string, string>();
        for (int i = 0; i < choosePets.Length; i++)
        {
            if (choosePets[i] != null)
            {
                GameUI_Con_Choose_Pet.haveChooseDic.Add(choosePets[i].id, null);
            }
        }
        GameUI_Con_Choose_Pet.Ins.InstanceUIObj();
        HideUI();
        // All three handlers are attached; whichever runs first removes all three.
        GameUI_GamePetChoose.instance.choosePetCancelCallBack += this.CloseChoosePetCallBack;
        GameUI_GamePetChoose.instance.choosePetListOverCallBack += this.ChoosePetCallBack;
        GameUI_GamePetChoose.instance.choosePetOverCallBack += this.ChooseDownMeltOverCallBack;
    }

    public void ClickCancelPet(GameObject obj)
    {
        // obj is a child of a slot, so the slot is found on its parent. RemovePet keeps nowPetId,
        // which lets the crystal lookup below still find the removed pet.
        GameUI_Ctrl_MeltPet pet = obj.transform.parent.gameObject.GetComponent<GameUI_Ctrl_MeltPet>();
        pet.RemovePet();
        choosePets[pet.index] = null;

        // The total in getCrystal is parsed and reduced by this pet's value, so 60 minus a pet
        // worth 20 shows 40.
        int count = int.Parse(getCrystal.text);
        count -= ClientCardData.Instance.GetClientCardCtrl(GameCards.Instance.dic[pet.nowPetId].cardId).crystal;
        getCrystal.text = count.ToString();
    }

    private void MeltCallBack(MeltFeedBack _feed)
    {
        feed = _feed;

        // Spawns the melt effect at z -1000 under this screen and calls ShowResult by name after
        // 2.1 seconds, with the slots hidden and hide shown meanwhile.
        effObj = Instantiate(Resources.Load("Effect/tx_rongling")) as GameObject;
        effObj.transform.parent = gameObject.transform;
        effObj.transform.localPosition = new Vector3(0f, 0f, -1f * 1000);

        Invoke("ShowResult", 2.1f);
        for (int i = 0; i < pets.Length; i++)
        {
            pets[i].gameObject.SetActive(false);
        }

        hide.SetActive(true);

        getCrystal.text = "0";
    }

    void ShowResult()
    {
        hide.SetActive(false);
        if (effObj != null)
        {
            Destroy(effObj);
        }
        result.Init();
        result.getCrystal.text = feed.crystal.ToString();
        result.allCrystal.text = GamePlayer.Instance.data.crystal.ToString();
        // Seed labels are matched by expType 1 to 4. Other types are ignored, and missing types
        // stay at x0 from result.Init.
        for (int i = 0; i < feed.expSeedBeans.Count; i++)
        {
            switch (feed.expSeedBeans[i].expType)
            {
                case 1:
                    result.seed1.text = "x" + feed.expSeedBeans[i].count;
                    break;
                case 2:
                    result.seed2.text = "x" + feed.expSeedBeans[i].count;
                    break;
                case 3:
                    result.seed3.text = "x" + feed.expSeedBeans[i].count;
                    break;
                case 4:
                    result.seed4.text = "x" + feed.expSeedBeans[i].count;
                    break;

            }
        }

        result.gameObject.SetActive(true);

        nowCrystal.text = GamePlayer.Instance.data.crystal.ToString();

        // Resets the choice for the next melt; the slots stay hidden until CloseMeltResult shows
        // them.
        Init();
    }

    //选择列表的最终选择
    private void ChoosePetCallBack(Dictionary<string, string> dic)
    {
        AppearUI();
        choosePets = new GameCardCtrl[5];
        int count = 0;
        int jing = 0;
        // Keys fill slots in the dictionary's order, so at most five keys fit the arrays. Slots
        // after the last key return to the empty look.
        foreach (string item in dic.Keys)
        {
            choosePets[count] = GameCards.Instance.dic[item];
            pets[count].AddPet(item);
            if (item != null && !item.Equals(string.Empty) && GameCards.Instance.dic.ContainsKey(item))
            {
                jing += ClientCardData.Instance.GetClientCardCtrl(GameCards.Instance.dic[item].cardId).crystal;
            }
            count++;
        }

        for (int i = count; i < 5; i++)
        {
            pets[i].Init();
        }

        GameUI_GamePetChoose.instance.choosePetCancelCallBack -= this.CloseChoosePetCallBack;
        GameUI_GamePetChoose.instance.choosePetListOverCallBack -= this.ChoosePetCallBack;
        GameUI_GamePetChoose.instance.choosePetOverCallBack -= this.ChooseDownMeltOverCallBack;

        getCrystal.text = jing.ToString();
    }

    private void CloseChoosePetCallBack()
    {
        AppearUI();
        GameUI_GamePetChoose.instance.choosePetCancelCallBack -= this.CloseChoosePetCallBack;
        GameUI_GamePetChoose.instance.choosePetListOverCallBack -= this.ChoosePetCallBack;
        GameUI_GamePetChoose.instance.choosePetOverCallBack -= this.ChooseDownMeltOverCallBack;
    }

    public void CloseMeltResult()
    {
        result.gameObject.SetActive(false);
        for (int i = 0; i < pets.Length; i++)
        {
            pets[i].gameObject.SetActive(true);
        }
    }

    public void ClickAddMeltDownCard()
    {
        // Uses the melt-down bag and attaches the same three handlers as ClickAddPet.
        GameUI_Con_Choose_Pet.bagType = PetBagType.MELTDOWN;
        GameUI_Con_Choose_Pet.removeList = new Dictionary<string, string>();
        GameUI_Con_Choose_Pet.Ins.InstanceUIObj();
        HideUI();
        GameUI_GamePetChoose.instance.choosePetCancelCallBack += this.CloseChoosePetCallBack;
        GameUI_GamePetChoose.instance.choosePetListOverCallBack += this.ChoosePetCallBack;
        GameUI_GamePetChoose.instance.choosePetOverCallBack += this.ChooseDownMeltOverCallBack;
    }

    private void ChooseDownMeltOverCallBack(string id)
    {
        AppearUI();
        GameUI_GamePetChoose.instance.choosePetCancelCallBack -= this.CloseChoosePetCallBack;
        GameUI_GamePetChoose.instance.choosePetListOverCallBack -= this.ChoosePetCallBack;
        GameUI_GamePetChoose.instance.choosePetOverCallBack -= this.ChooseDownMeltOverCallBack;
        // Shows the picked pet in the single melt-down slot and keeps its id for ClickMeltDown.
        downPets.AddPet(id);
        nowDownId = id;
    }

    void Update()
    {
        DoDis();
    }

    public void ClickMeltDown()
    {
        if (nowDownId != string.Empty)
        {
            // A stage 0 pet is refused with the LANG_241 message. Any other pet goes to
            // GameCards.MeltDown, which answers through MeltDownCallBack.
            if (GameCards.Instance.dic[nowDownId].stage == 0)
            {
                GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_241));
                GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            }
            else
            {
                GameCards.Instance.MeltDown(nowDownId);
            }
        }
    }

    private void MeltDownCallBack(List<GameDropCtrl> drop)
    {
        // Drops are shown under the first child, the body that HideUI and AppearUI toggle.
        GameTools.ShowDrops(drop, transform.GetChild(0));
    }

    public void ClickMeltBiaoQian()
    {
        // Each tab handler shows its own panel, hides the other and marks the matching tab label.
        meltObj.SetActive(true);
        downObj.SetActive(false);
        biaoQian_Melt.Choose();
        biaoQian_MeltDown.UnChoose();
    }

    public void ClickDownBiaoQian()
    {
        meltObj.SetActive(false);
        downObj.SetActive(true);
        biaoQian_MeltDown.Choose();
        biaoQian_Melt.UnChoose();
    }
}
