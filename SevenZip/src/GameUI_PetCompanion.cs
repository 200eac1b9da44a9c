/*
 * Lists companion slots, one per listCom entry. ChoosePartner passes the pet and partner ids
 * through static fields, hides this panel and opens the companion bag. When the bag closes, the
 * panel reappears and redraws only the chosen slot. Closing destroys the panel and raises
 * closeCompanionCallBack.
 */
using UnityEngine;

public class GameUI_PetCompanion : GameUI {

    public static GameUI_PetCompanion Ins;

    public UnityEngine.GameObject Root;
    public GameUI_Ctrl_PetCompanion[] listCom;

    public delegate void CloseCompanionCallBack();
    public event CloseCompanionCallBack closeCompanionCallBack;

    private int chooseIndex = 0;

    void Awake() {
        Ins = this;
        Init();
    }
    public override void CloseUI(GameUIType type) {
        base.CloseUI(type);
        ClickClose();
    }

    public override void HideUI() {

        base.HideUI();
        Root.SetActive(false);
    }

    public override void AppearUI() {
         
        base.AppearUI();
        Root.SetActive(true);

    }

    public override void Init() {
        // Each slot fills itself. This runs from Awake, before any bag has been opened.
        for (int i = 0, size = listCom.Length; i < size; i++) {
            listCom[i].InitPet();
        }
    }

    void ClickClose() {
        Destroy(base.gameObject);
        if (null != closeCompanionCallBack) {
            closeCompanionCallBack();
        }
    }

    public void ChoosePartner(string cardInsId,string partnerId,int index) {
        chooseIndex = index;

        GameUI_Con_Bag_PetCompanion.petInsId = cardInsId;
        // A null or empty partner id is stored as string.Empty.
        if (!string.IsNullOrEmpty(partnerId)) {
            GameUI_Con_Bag_PetCompanion.choosePartnerId = partnerId;
        } else {
            GameUI_Con_Bag_PetCompanion.choosePartnerId = string.Empty;
        }

        HideUI();
        GameUI_Con_Bag_PetCompanion.Ins.InstanceUIObj();
        // This relies on GameUI_PetCompanionBag.Ins being set by now. That class sets it in its
        // Awake.
        GameUI_PetCompanionBag.Ins.closeCompanionBagCallBack += CloseCompanionBagCallBack;
    }

    void CloseCompanionBagCallBack() {

        GameUI_PetCompanionBag.Ins.closeCompanionBagCallBack -= CloseCompanionBagCallBack;
        AppearUI();

        // Guards against an index beyond the slot array before redrawing that slot.
        if (chooseIndex < listCom.Length) {
            listCom[chooseIndex].InitPet();
        }
    }

}
