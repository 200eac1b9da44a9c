/*
 * Switches a pet screen between a card list and a chip list and tracks which card ids are chosen,
 * driving the state of one result button. Init must run before the other methods, because it
 * creates chooseList and initialises both child choosers. Refeash and TurnToPet replace the list,
 * which drops earlier choices. Adding an id always makes the button active, and removing the last
 * one makes it inactive.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 游戏中管理 1.卡牌列表（普通卡牌+残魂）的刷新，点击
/// 
/// </summary>
public class GameUI_Ctrl_GamePetManager : MonoBehaviour {
	
    public GameUI_Ctrl_BiaoQian biaoQian_card;
    public GameUI_Ctrl_BiaoQian biaoQian_chip;
    public GameUI_Ctrl_GamePetChoose petCtrlManager;
    public GameUI_Ctrl_GamePetChipChoose petChipCtrlManager;
    public List<string> chooseList;
    public GameUI_Ctrl_BtnControl btn_res;
    public TweenScale mainBG;
    public GameObject uiCtrl;

    public void Init()
    {
        chooseList = new List<string>();
        petCtrlManager.Init();
        petChipCtrlManager.Init();
    }

    public void Refeash()
    {
        // A new empty list replaces the old one instead of clearing it, so any outside reference
        // to the previous list keeps its contents.
        chooseList = new List<string>();
        petCtrlManager.Ref();
    }

    public void RefeashChip()
    {
        petChipCtrlManager.Ref();
    }

    public void TurnToPet()
    {
        Refeash();
        petCtrlManager.gameObject.SetActive(true);
        petChipCtrlManager.gameObject.SetActive(false);
        btn_res.ChangeState(BtnState.inactive);
    }

    public void TurnToChip()
    {
        petCtrlManager.gameObject.SetActive(false);
        petChipCtrlManager.gameObject.SetActive(true);
        RefeashChip();
        btn_res.ChangeState(BtnState.hide);
    }

    /// <summary>
    /// Duplicates are not checked, so the same id can be added twice, and the result is always
    /// true.
    /// </summary>
    public bool AddChooseList(string petId)
    {
        btn_res.ChangeState(BtnState.active);
        this.chooseList.Add(petId);
        return true;
    }

    public void RemoveChooseList(string petId)
    {
        // List.Remove drops only the first match, so an id added twice needs two removals before
        // the count reaches zero and the button turns inactive.
        this.chooseList.Remove(petId);
        if (this.chooseList.Count == 0)
        {
            btn_res.ChangeState(BtnState.inactive);
        }
    }
}
