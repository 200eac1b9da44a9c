/*
 * Drives a card upgrade screen with two modes selected by choosePet: consuming up to eight other
 * pet cards, or consuming counted items from four slots. Awake copies the static mainCardId into
 * updrateManager before its Init, so that id must be set before this object awakens. Pet selection
 * hides the screen, opens the shared pet chooser and restores the screen on either the finish or
 * cancel event, copying the chosen ids into the slots. ClickUpgrade compares the cost shown in
 * addMoney with the player's money and sends UpdateCard or UpdateWithSeed. The success callback
 * plays effects, resets the slots for the current mode and shows the level-up count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class GameUI_GameCardUpdrate : GameUI
{
    public static GameUI_GameCardUpdrate Ins;

    /// <summary>
    /// Static so a caller can set it before the screen is instantiated; Init copies it into the
    /// manager.
    /// </summary>
    public static string mainCardId;

    public GameUI_Ctrl_UpgrateCardManager updrateManager;

    public int nowChooseIndex;

    public GameUI_UpgradeEff success;
    public GameUI_UpgradeEff levelUp;
    public UILabel levelUpCount;
    public GameObject hide;

    public GameObject btn_choosePet;
    public GameObject btn_chooseItem;
    public GameObject btn_autoAdd;

    /// <summary>
    /// True means pet-card mode, false means item mode; ClickChoosePet and ClickChooseItem switch
    /// it and rebuild the manager.
    /// </summary>
    bool choosePet = true;

    void Awake()
    {
        Ins = this;

        Init();
        InitCallBack();

        PlayerUIAnimation();
    }

    
    /// <summary>
    /// Besides releasing the effects and the manager, this empties the shared HxIO ICON and
    /// PrefabPet lists, which affects any other user of those singleton lists; levelUpCount and
    /// hide are null afterwards.
    /// </summary>
    void Clear()
    {
        success.Clear();
        levelUp.Clear();

        levelUpCount = null;
        hide = null;

        updrateManager.Clear();

		for(int i = 0; i < HxSingleton<HxIO>.Ins.ICON.Count; i++){
			HxSingleton<HxIO>.Ins.ICON [i] = null;
		}
		HxSingleton<HxIO>.Ins.ICON.Clear ();
		for(int i = 0; i < HxSingleton<HxIO>.Ins.PrefabPet.Count; i++){
			HxSingleton<HxIO>.Ins.PrefabPet [i] = null;
		}
		HxSingleton<HxIO>.Ins.PrefabPet.Clear ();
    }
    public override void Init()
    { 
        updrateManager.mainCardId = mainCardId;
        updrateManager.Init();
    }

    #region 公用
    /// <summary>
    /// 关闭客户端UI
    /// </summary>
    public override void CloseUI(GameUIType type)
    {
        /// 调用父函数
        base.CloseUI(type);

        Close();
    }

    public void Close()
    {
        Clear();
        // Close must be the last use of the screen, since Clear has already nulled hide and
        // levelUpCount.
        Destroy(gameObject);
    }

    /// <summary>
    /// 隐藏UI的Update
    /// </summary>
    public override void HideUI()
    {
        // Hide and appear toggle only the manager's object; this root object stays active.
        updrateManager.gameObject.SetActive(false);
    }

    /// <summary>
    /// 恢复UI的Update
    /// </summary>
    public override void AppearUI()
    {
        updrateManager.gameObject.SetActive(true);
    }
    #endregion

    #region 回调
    /// <summary>
    /// 进行所需回调的注册
    /// </summary>
    public override void InitCallBack()
    {
        GameCards.Instance.gameUpdateCardOKCallBack += CardUpdrateOKCallBack;
        GameUI_CallBack.Instance.gameUIHideCallBack += CloseUICallBack;
    }

    /// <summary>
    /// 进行所有回调的卸载
    /// </summary>
    public override void UnitCallBack()
    {
        GameCards.Instance.gameUpdateCardOKCallBack -= CardUpdrateOKCallBack;
        GameUI_CallBack.Instance.gameUIHideCallBack -= CloseUICallBack;
    }

    private void CardUpdrateOKCallBack(int val)
    {
        // Effects play on the main card and on every filled slot before the slots are reset.
        updrateManager.mainCard.effPlayer.Play();

        foreach (GameUI_Ctrl_UpgratePet pet in updrateManager.ctrlList)
        {
            if (pet.card != null)
            {
                pet.effPlayer.Play();
            }
        }


        // The reset matches the current mode, so a successful item upgrade clears item counts
        // rather than pet slots.
        if (choosePet)
        {
            updrateManager.Reset();
        }
        else
        {
            updrateManager.ResetItem();
        }
        
        success.gameObject.SetActive(true);

        success.Play();


        // val is written into levelUpCount and a value of 0 skips the level-up display; the 0.2 s
        // delay lets the success effect start first.
        if (val != 0)
        {
            hide.SetActive(true);
            levelUpCount.text = val.ToString();
            Invoke("ShowLevelUp", 0.2f);
        }


        GameUI_Ctrl_PlayerInfo.Ins.CheckFight();
    }

    private void ShowLevelUp()
    {
        levelUp.gameObject.SetActive(true);
        levelUp.Play();
    }

    /// <summary>
    /// 点击宝可梦
    /// </summary>
    /// <param name="obj"></param>
    public void ClickCard(GameObject obj)
    {
        // Only pet mode opens the chooser; in item mode a card click does nothing.
        if (choosePet)
        {
            GameUI_Con_Choose_Pet.removeList.Clear();
            // The main card goes into removeList and the already-slotted cards into haveChooseDic;
            // both dictionaries are used as sets with null values.
            GameUI_Con_Choose_Pet.removeList.Add(updrateManager.mainCardId, null);
            GameUI_Con_Choose_Pet.bagType = PetBagType.UPDATEOTHER;
            GameUI_Con_Choose_Pet.haveChooseDic = new Dictionary<string, string>();

            foreach (GameCardCtrl card in updrateManager.chooseCards)
            {
                if (card != null)
                {
                    GameUI_Con_Choose_Pet.haveChooseDic.Add(card.id, null);
                }
            }
            GameUI_Con_Choose_Pet.Ins.InstanceUIObj();


            // Both handlers remove both subscriptions, so exactly one of finish or cancel is
            // handled per chooser session.
            GameUI_GamePetChoose.instance.choosePetListOverCallBack += ChooseCardOverCallBack;
            GameUI_GamePetChoose.instance.choosePetCancelCallBack += ChooseCardCancelCallBack;

            HideUI();
        }
    }

    private void ChooseCardOverCallBack(Dictionary<string, string> chooseDic)
    {
        GameUI_GamePetChoose.instance.choosePetListOverCallBack -= ChooseCardOverCallBack;
        GameUI_GamePetChoose.instance.choosePetCancelCallBack -= ChooseCardCancelCallBack;

        AppearUI();

        AddChooseDic(chooseDic);
        // Slots are refilled from the chooser result before the manager refreshes its display.
        updrateManager.Ref();
    }

    private void ChooseCardCancelCallBack()
    {
        GameUI_GamePetChoose.instance.choosePetListOverCallBack -= ChooseCardOverCallBack;
        GameUI_GamePetChoose.instance.choosePetCancelCallBack -= ChooseCardCancelCallBack;

        AppearUI();
    }

    public delegate void CloseCallBack();
    public event CloseCallBack closeCallBack;

    public void ClickClose()
    {
        if (closeCallBack != null)
        {
            // Subscribers are notified before the screen closes and destroys itself.
            closeCallBack();
        }

        CloseUI(GameUIType.NONE);
    }

    public void ClickAutoAdd()
    {
        updrateManager.AutoAdd();
        updrateManager.Ref();
    }

    public void ClickCancel(GameObject obj)
    {
        // The cancel button is a grandchild of its slot object, which carries the
        // GameUI_Ctrl_UpgratePet component.
        GameUI_Ctrl_UpgratePet pet = obj.transform.parent.parent.gameObject.GetComponent<GameUI_Ctrl_UpgratePet>();
        pet.card = null;
        pet.InitData();
        
        // The slot's index is also its position in chooseCards, so clearing both keeps them in
        // step.
        updrateManager.chooseCards[pet.index] = null;

        updrateManager.Ref();
    }




    public void ClickAddOne(GameObject obj)
    {
        // The button name encodes a one-based slot: "Add_Index_3" becomes "3" and then index 2; a
        // name that is not a number makes int.Parse throw.
        string name = obj.name.Replace("Add_Index_", string.Empty);

        int index = int.Parse(name) - 1;
        if (updrateManager.ctrlList[index].AddOne())
        {
            updrateManager.RefItemExp();
        }
        else
        {
            // A refused AddOne shows message LANG_158 instead of refreshing experience.
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_158));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
        }
    }

    public void ClickRemoveOne(GameObject obj)
    {
        GameUI_Ctrl_UpgratePet pet = obj.transform.parent.parent.gameObject.GetComponent<GameUI_Ctrl_UpgratePet>();
        if (pet.RemoveOne())
        {
            updrateManager.RefItemExp();
        }
        else
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_159));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
        }
    }

    public void ClickUpgrade()
    {
        if (choosePet)
        {
            Dictionary<string, string> s = new Dictionary<string, string>();
            // Eight pet slots are scanned; empty ones are skipped.
            for (int i = 0; i < 8; i++)
            {
                if (updrateManager.chooseCards[i] != null)
                {
                    s.Add(updrateManager.chooseCards[i].id, null);
                }
            }

            // With no cards chosen the click does nothing and shows no message.
            if (s.Count == 0)
            {
                return;
            }

            // The cost is read back from the displayed label text, so that label must hold a plain
            // integer.
            if (int.Parse(updrateManager.addMoney.text) > GamePlayer.Instance.data.money)
            {
                GameUI_Con_Other_FastTurn.type = FastTurnType.MoneyNotEnough;
                GameUI_Con_Other_FastTurn.Ins.InstanceUIObj();
                return;
            }

            GameCards.Instance.UpdateCard(updrateManager.mainCardId, s);
        }
        else
        {
            if (int.Parse(updrateManager.addMoney.text) > GamePlayer.Instance.data.money)
            {
                GameUI_Con_Other_FastTurn.type = FastTurnType.MoneyNotEnough;
                GameUI_Con_Other_FastTurn.Ins.InstanceUIObj();
                return;
            }
            // In item mode a cost of 0 is rejected with message LANG_160 before any request is
            // sent.
            if (int.Parse(updrateManager.addMoney.text) == 0)
            {
                GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_160));
                GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
                return;
            }
            // The four item slot counts are sent in slot order, index 0 to 3.
            int[] item = new int[4];
            item[0] = updrateManager.ctrlList[0].nowCount;
            item[1] = updrateManager.ctrlList[1].nowCount;
            item[2] = updrateManager.ctrlList[2].nowCount;
            item[3] = updrateManager.ctrlList[3].nowCount;

            GameCards.Instance.UpdateWithSeed(updrateManager.mainCardId, item);
        }
    }

    void CloseUICallBack()
    {
        CloseUI(GameUIType.NONE);
    }


    /// <summary>
    /// Keys are taken in the dictionary's enumeration order; the first eight fill slots 0 to 7 and
    /// any more are ignored. With 3 keys, slots 0–2 get cards and 3–7 are cleared. Each key is
    /// looked up in GameCards.Instance.dic.
    /// </summary>
    public void AddChooseDic(Dictionary<string, string> chooseDic)
    {
        List<string> keyArray = new List<string>();
        foreach (string key in chooseDic.Keys)
        {
            keyArray.Add(key);
        }

        for (int i = 0; i < 8; i++)
        {
            if (keyArray.Count > i)
            {
                updrateManager.chooseCards[i] = GameCards.Instance.dic[keyArray[i]];
                updrateManager.ctrlList[i].card = updrateManager.chooseCards[i];
            }
            else
            {
                updrateManager.chooseCards[i] = null;
                updrateManager.ctrlList[i].card = null;
            }

            // InitData runs for every slot, filled or cleared, so the display matches the new
            // contents.
            updrateManager.ctrlList[i].InitData();
        }
    }

    public void ClickChoosePet()
    {
        btn_autoAdd.SetActive(true);
        btn_chooseItem.SetActive(true);
        btn_choosePet.SetActive(false);
        choosePet = true;

        // Switching modes rebuilds the manager instead of keeping the previous mode's selection.
        updrateManager.Init();
        updrateManager.Ref();
    }

    public void ClickChooseItem()
    {
        btn_autoAdd.SetActive(false);
        btn_chooseItem.SetActive(false);
        btn_choosePet.SetActive(true);
        choosePet = false;

        updrateManager.InitItem();
        updrateManager.RefItemExp();
    }
    #endregion


}
