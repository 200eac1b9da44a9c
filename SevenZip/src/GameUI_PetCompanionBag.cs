/*
 * Lets the user pick a partner for the pet instance petInsId from a list of candidate card
 * instances. The list is shown through a pool of seven row controls that are recycled while
 * scrolling. Init builds the candidate list with the current partner first and preselected, then
 * fills the rows. CheckPos moves the bottom row to the top, or the top row to the bottom, and
 * reassigns its candidate index by seven. OK sends a match request unless the choice is unchanged.
 * The success callback and every close destroy the panel and raise closeCompanionBagCallBack.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUI_PetCompanionBag : GameUI {

    public static GameUI_PetCompanionBag Ins;

    public delegate void CloseCompanionBagCallBack();
    public event CloseCompanionBagCallBack closeCompanionBagCallBack;

    public string petInsId;
    public string currentPartnerId;
    public bool needChange;
    public GameObject triggerObj;
    public List<GameUI_Ctrl_PetBag> list_Pet;
    public float offect;
    public UILabel label_PartnerName;
    public GameObject btn_OK;

    private List<string> list_PetInsId;

    private GameUI_Ctrl_PetBag choosePet;
    private string chooseId = string.Empty;
    private string defaultId = string.Empty;

    void Awake() {
        Ins = this;

        // Subscribes in Awake and unsubscribes in OnDestroy, so the match callback is live for the
        // object's whole life.
        this.InitCallBack();
    }

    // Use this for initialization
    void Start() {
        this.Init();
        this.PlayerUIAnimation();
    }

    void OnDestroy() {
        Ins = null;
        UnitCallBack();
    }

    public override void CloseUI(GameUIType type) {
        base.CloseUI(type);
        this.ClickClose();
    }

    public override void InitCallBack() {
        base.InitCallBack();
        GameCards.Instance.gameMatchPartnerOKCallBack += HandlegameMatchPartnerOKCallBack;
    }

    public override void UnitCallBack() {
        base.UnitCallBack();
        GameCards.Instance.gameMatchPartnerOKCallBack -= HandlegameMatchPartnerOKCallBack;
    }

    public override void Init() {
        // Row spacing, taken from the first two rows. CheckPos uses it to move a row by seven
        // rows.
        offect = list_Pet[0].transform.localPosition.y - list_Pet[1].transform.localPosition.y;

        // Card ids that may partner this pet's card. petInsId must be a key of
        // GameCards.Instance.dic before Start runs.
        List<string> listPId = new List<string>(ClientCardData.Instance.GetPartnerList(GameCards.Instance.dic[petInsId].cardId));
        this.list_PetInsId = new List<string>();
        this.list_PetInsId = GameCards.Instance.GetCompanionCard(listPId, petInsId);
        this.currentPartnerId = GameCards.Instance.GetCompanion(petInsId);
        // The current partner is moved to the front, or inserted when it is missing. For example,
        // [a,b,c] with current partner b becomes [b,a,c].
        if (!string.IsNullOrEmpty(this.currentPartnerId)) {
            if (list_PetInsId.Contains(this.currentPartnerId)) {
                this.list_PetInsId.Remove(this.currentPartnerId);
            }
            this.list_PetInsId.Insert(0, this.currentPartnerId);
            chooseId = this.currentPartnerId;
            // defaultId keeps the starting choice so ClickChooseOk can tell whether anything
            // changed.
            defaultId = this.chooseId;
        } 

        string tmp = string.Empty;
        for (int i = 0, size = listPId.Count; i < size; i++) {
            ClientCardCtrl card = ClientCardData.Instance.dic[listPId[i]];
            // Partner names are joined with two spaces, each colored by its card quality.
            tmp += "  " + GameTools.GetColorFontEx(((QuType)card.quality), card.name);
        }

        label_PartnerName.text = tmp;

        InitData();
    }

    public void InitData() {
        // True when the candidates fill the seven-row pool or more.
        if (list_PetInsId.Count >= 7) {
            needChange = true;
        } else {
            needChange = false;
        }

        int poolSize = list_PetInsId.Count;

        for (int i = 0; i < list_Pet.Count; i++) {
            // Rows beyond the number of candidates are hidden.
            if (i <= poolSize - 1) {
                list_Pet[i].petId = list_PetInsId[i];
                list_Pet[i].Init();
                list_Pet[i].gameObject.SetActive(true);
            }
            else {
                list_Pet[i].gameObject.SetActive(false);
            }

            // Only the first row is checked, because the preselected partner is placed at index 0.
            if (i == 0) {
                this.CheckChoose(list_Pet[i]);
            }
        }
    }

    void CheckChoose(GameUI_Ctrl_PetBag pet)
    {
        if (this.chooseId.Equals(pet.petId))
        {
            pet.AddChooseTag();
            this.choosePet = pet;
        }
        else
        {
            pet.CancelChooseTag();
        }
    }

    /// <summary>
    /// Reads rows 0 and 6, so it needs at least seven rows. The sum of the top and bottom rows'
    /// offsets from the trigger measures how far the list has drifted.
    /// </summary>
    public void CheckPos()
    {
        GameObject button_top = this.list_Pet[0].gameObject;
        GameObject button_last = this.list_Pet[6].gameObject;
        float offect_y_top = button_top.transform.position.y - this.triggerObj.transform.position.y;
        float offect_y_last = button_last.transform.position.y - this.triggerObj.transform.position.y;
        float offect_y = offect_y_top + offect_y_last;
        // The list has drifted low, so the bottom row is recycled to the top unless candidate 0 is
        // already shown.
        if (offect_y < -150)
        {
            if (!this.Topest())
            {
                this.list_Pet[6].gameObject.transform.localPosition += new Vector3(0, this.offect * 7, 0);
                GameUI_Ctrl_PetBag temp = this.list_Pet[6];
                this.list_Pet.RemoveAt(6);
                this.list_Pet.Insert(0, temp);
                // For example, with the top row at index 3, the bottom row (index 9) becomes index
                // 2.
                temp.index -= 7;
                temp.petId = this.list_PetInsId[temp.index];
                temp.Init();
                CheckChoose(temp);
            }
        }
        else if (offect_y > 150)
        {
            if (!this.Butest())
            {
                this.list_Pet[0].gameObject.transform.localPosition -= new Vector3(0, this.offect * 7, 0);
                GameUI_Ctrl_PetBag temp = this.list_Pet[0];
                this.list_Pet.RemoveAt(0);
                this.list_Pet.Add(temp);
                // For example, with the top row at index 0, that row moves to the bottom as index
                // 7. Butest guards the index against the end of the list.
                temp.index += 7;
                temp.petId = this.list_PetInsId[temp.index];
                temp.Init();
                CheckChoose(temp);
            }
        }
    }

    public bool Topest()
    {
        if (this.list_Pet[0].index == 0)
            return true;
        return false;
    }

    public bool Butest()
    {
        if (this.list_Pet[6].index == this.list_PetInsId.Count - 1)
            return true;
        return false;
    }

    private void ChooseOne(GameObject ob)
    {
        GameUI_Ctrl_PetBag go = ob.GetComponent<GameUI_Ctrl_PetBag>();
        // Clicking the selected row clears the selection to an empty id. Clicking another row
        // moves the choice tag to it.
        if (go.petId.Equals(chooseId)) {
            go.CancelChooseTag();
            this.choosePet = null;
            this.chooseId = string.Empty;
        }
        else {

            if (null != this.choosePet) {
                this.choosePet.CancelChooseTag();
            }
            this.choosePet = ob.GetComponent<GameUI_Ctrl_PetBag>();
            chooseId = this.choosePet.petId;
            this.choosePet.AddChooseTag();
        }
    }

    private void ClickChooseOk() {

        // An unchanged choice closes without a request. This includes both ids being empty.
        if (this.defaultId.Equals(this.chooseId)) {
            ClickClose();
            return;
        }

        // The panel stays open until HandlegameMatchPartnerOKCallBack reports success.
        GameCards.Instance.MatchPartner(this.petInsId,this.chooseId);
    }

    private void HandlegameMatchPartnerOKCallBack(string cardInsId, string partnerId) {
        ClickClose();
    }

    private void ClickClose() {
        // Unity performs the Destroy at the end of the frame, so the callback below still runs on
        // a live object.
        Destroy(base.gameObject);
        if (null != closeCompanionBagCallBack) {
            closeCompanionBagCallBack();
        }
    }
}
