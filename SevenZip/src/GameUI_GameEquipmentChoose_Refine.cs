/*
 * Lets the player pick items for refining from an equipment tab and a chip tab, with a combined
 * limit of MAX_SELECT_COUNT. Init points its two working lists at GameUI_GameEquipmentRefine.Ins's
 * own list objects, so that screen has to exist before this one wakes. Confirming raises
 * chooseEquipCallBack and writes the lists back, and closing raises closeChooseCallBack; both then
 * destroy this screen.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUI_GameEquipmentChoose_Refine : GameUI
{
    public static GameUI_GameEquipmentChoose_Refine instance;
    public const int MAX_SELECT_COUNT = 5;
    public GameUI_Ctrl_EquipmentRefineManager equipCtrlManager;
    public GameUI_Ctrl_EquipmentChipRefineManager equipChipCtrlManager;
    public List<string> tempChooseChipList;
    public List<string> tempChooseEquipList;
    public UISprite equipTag;
    public UISprite equipChipTag;

    public UILabel currentSelectNum;
    public delegate void ChooseEquipCallBack();
    public event ChooseEquipCallBack chooseEquipCallBack;

    public delegate void CloseChooseCallBack();
    public event CloseChooseCallBack closeChooseCallBack;
    void Awake()
    {
        instance = this;
        PlayerUIAnimation();
        Init();
    }
    public override void Init()
    {
        // Only the equipment manager is initialised here; the chip manager is only switched on by
        // TurnToChip.
        equipCtrlManager.Init();
        // No copy is made, so these fields hold the same list objects as the refine screen.
        tempChooseEquipList = GameUI_GameEquipmentRefine.Ins.chooseEquipList;
        tempChooseChipList = GameUI_GameEquipmentRefine.Ins.chooseChipList;
        ShowNum();
    }
    public override void CloseUI(GameUIType type)
    {
        Close();
    }
    public void Close()
    {
        Destroy(this.gameObject);
    }

    public void ClickChange()
    {
        // Subscribers are notified before the lists are assigned back to the refine screen.
        if (chooseEquipCallBack != null)
        {
            chooseEquipCallBack();
        }
        GameUI_GameEquipmentRefine.Ins.chooseEquipList = tempChooseEquipList;
        GameUI_GameEquipmentRefine.Ins.chooseChipList = tempChooseChipList;
        CloseUI(GameUIType.NONE);
    }

    public void ClickClose()
    {
        if (closeChooseCallBack != null)
        {
            closeChooseCallBack();
        }
        CloseUI(GameUIType.NONE);
    }

    public void TurnToEquipment(GameObject obj)
    {
        // The tabs swap sprite names to show which one is selected and switch on the matching
        // manager.
        equipTag.spriteName = "Ctrl_All_BiaoQian_Choose";
        equipChipTag.spriteName = "Ctrl_All_BiaoQian_Nor";
        equipCtrlManager.gameObject.SetActive(true);
        equipChipCtrlManager.gameObject.SetActive(false);
    }
    public void TurnToChip(GameObject obj)
    {
        equipTag.spriteName = "Ctrl_All_BiaoQian_Nor";
        equipChipTag.spriteName = "Ctrl_All_BiaoQian_Choose";
        equipCtrlManager.gameObject.SetActive(false);
        equipChipCtrlManager.gameObject.SetActive(true);
    }

    /// <summary>
    /// The limit covers both lists together: 3 equipment plus 2 chips makes 5, which reaches the
    /// limit, so nothing more can be added.
    /// </summary>
    public bool IfCanAddItem()
    {
        int count = tempChooseEquipList.Count + tempChooseChipList.Count;
        if (count >= MAX_SELECT_COUNT)
            return false;
        return true;
    }

    public void ShowNum()
    {
        int count = tempChooseEquipList.Count + tempChooseChipList.Count;
        // Shows the localized prefix followed by "count/5".
        currentSelectNum.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_381) + count + "/" + MAX_SELECT_COUNT;
    }
}
