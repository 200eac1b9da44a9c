/*
 * Runs the pet-card upgrade panel. Eight slots in chooseCards hold cards to feed into mainCard; in
 * item mode the first four cells instead hold counts of exp seeds. Init, Reset, Ref and the item
 * methods fill or read the slots and write the offered exp and cost into labels. CheckExp turns
 * that total into a preview level and two bars. AutoAdd only fills chooseCards, so Ref is needed
 * to show its picks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameUI_Ctrl_UpgrateCardManager : MonoBehaviour
{
    public List<GameUI_Ctrl_UpgratePet> ctrlList;
    public GameUI_Ctrl_UpgrateMainCard mainCard;
    public string mainCardId;
    public QuType quality;
    public UILabel addExp;
    public UILabel addMoney;
    public UISlider nowSliser, addSliser;
    /// <summary>
    /// Always eight entries; a null entry is an empty slot, and NowChooseCount counts the others.
    /// </summary>
    public GameCardCtrl[] chooseCards;

    public int NowChooseCount
    {
        get
        {
            int count = 0;
            foreach (GameCardCtrl card in chooseCards)
            {
                if (card != null)
                    count++;
            }
            return count;
        }
    }

    public int nowAddExp;

    public void Clear()
    {
        addExp = null;
        addMoney = null;
        nowSliser = null;
        addSliser = null;
        for (int i = 0; i < ctrlList.Count; i++)
        {
            ctrlList[i].Clear();
            ctrlList[i] = null;
        }
        ctrlList.Clear();
        mainCard.Clear();
    }

    public void Init()
    {
        // Starts with eight empty slots; ctrlList needs at least eight cells, and mainCardId must
        // be a key in GameCards.Instance.dic.
        chooseCards = new GameCardCtrl[8];
        nowAddExp = 0;
        for (int i = 0; i < 8; i++)
        {
            ctrlList[i].card = chooseCards[i];
            ctrlList[i].InitData();
        }

        mainCard.card = GameCards.Instance.dic[mainCardId];
        mainCard.Init();

        addExp.text = "0";
        addMoney.text = "0";
        CheckExp();
    }

    public void InitItem()
    {
        chooseCards = new GameCardCtrl[8];
        nowAddExp = 0;
        for (int i = 0; i < 8; i++)
        {
            ctrlList[i].card = chooseCards[i];
            ctrlList[i].InitData();
        }

        mainCard.card = GameCards.Instance.dic[mainCardId];
        mainCard.Init();

        addExp.text = "0";
        addMoney.text = "0";
        CheckExp();

        // Only the first four cells switch to seed items, after the card setup above has run.
        for (int i = 0; i < 4; i++)
        {
            ctrlList[i].InitItemData();
        }
    }

    public void Ref()
    {
        nowAddExp = 0;
        int addMoney = 0;
        for (int i = 0; i < 8; i++)
        {
            ctrlList[i].card = chooseCards[i];
            ctrlList[i].InitData();
            if (ctrlList[i].card != null)
            {
                nowAddExp += ctrlList[i].card.GetOfferExp();
                // Each card costs a flat 60, so three filled slots show 180.
                addMoney += 60;
            }
        }

        this.addExp.text = nowAddExp.ToString();
        this.addMoney.text = addMoney.ToString();
        CheckExp();
    }

    public void RefItemExp()
    {
        nowAddExp = 0;
        int addMoney = 0;
        for (int i = 0; i < 4; i++)
        {
            // In item mode the totals come from the seed cells; for example, two seeds in cell 0
            // give 200000 exp and 120 money.
            addMoney += ctrlList[i].GetNeedMoney();
            nowAddExp += ctrlList[i].GetNeedExp();
        }
        this.addExp.text = nowAddExp.ToString();
        this.addMoney.text = addMoney.ToString();
        CheckExp();
    }

    public void Reset()
    {
        nowAddExp = 0;
        for (int i = 0; i < 8; i++)
        {
            chooseCards[i] = null;
            ctrlList[i].card = chooseCards[i];
            ctrlList[i].InitData();
        }

        mainCard.card = GameCards.Instance.dic[mainCardId];
        mainCard.Init();
        addExp.text = "0";
        addMoney.text = "0";
        CheckExp();
    }

    public void ResetItem()
    {
        nowAddExp = 0;
        for (int i = 0; i < 4; i++)
        {
            ctrlList[i].InitItemData();
            mainCard.card = GameCards.Instance.dic[mainCardId];
            mainCard.Init();
            addExp.text = "0";
            addMoney.text = "0";
            CheckExp();
        }
    }

    public void AutoAdd()
    {
        chooseCards = new GameCardCtrl[8];
        Dictionary<string, string> excludeIds = new Dictionary<string, string>();
        // The main card is excluded so it can never be picked as its own fuel.
        excludeIds.Add(mainCardId, null);
        List<GameCardCtrl> cardCtrlList = GameCards.Instance.AutoGetUpgradeCard(excludeIds);
        List<GameCardCtrl> copyCardCtrlList = new List<GameCardCtrl>();
        int quaLimit = 3;
        if (GamePlayer.Instance.data.playerLevel < 20)
        {
            quaLimit = 2;
        }
        foreach (GameCardCtrl card in cardCtrlList)
        {
            // Quality is compared by its enum number against 3, or against 2 below player level
            // 20. The loop stops at the first card over that limit, so later cards are never
            // checked, and it also stops at eight picks.
            if ((int)card.quality <= quaLimit)
            {
                copyCardCtrlList.Add(card);
                if (copyCardCtrlList.Count == 8)
                {
                    break;
                }
            }
            else
            {
                break;
            }
        }
        for (int i = 0; i < 8; i++)
        {
            if (i < copyCardCtrlList.Count)
            {
                chooseCards[i] = copyCardCtrlList[i];
            }
            else
            {
                chooseCards[i] = null;
            }
        }
    }

    public void CheckExp()
    {
        int totalExp = mainCard.card.allExp + nowAddExp;
        // values[0] is used as the level after adding nowAddExp, and values[1] as the exp held
        // within that level.
        int[] values = mainCard.card.CheckLevelAndExp(nowAddExp);
        int addLevel = values[0];
        int addExp = values[1];
        int addLevelUpExp = ClientCardExp.Instance.GetNeedExp(mainCard.card.quality, addLevel);
        int nowAddLevelUpExp = addExp;
        
        if (addLevel == mainCard.card.level)
        {
            // At an unchanged level, a card at or above the player's level shows both bars almost
            // empty. Otherwise the bars show NowExp and NowExp plus the added exp over MaxExp, so
            // 40 and 100 of 200 give 0.2 and 0.5.
            if (addLevel >= GamePlayer.Instance.data.playerLevel)
            {
                nowSliser.sliderValue = 0.001f;
                addSliser.sliderValue = 0.001f;
                mainCard.SetLevel(addLevel);
            } 
            else
            {
                nowSliser.sliderValue = (float)mainCard.card.NowExp / (float)mainCard.card.MaxExp;
                addSliser.sliderValue = (float)(mainCard.card.NowExp + nowAddExp) / (float)mainCard.card.MaxExp;
                mainCard.SetLevel(addLevel);
            }           
        }
        else
        {
            // After a level-up the added bar shows progress in the new level; 50 of the 250 needed
            // for that quality and level gives 0.2.
            nowSliser.sliderValue = 0.001f;
            addSliser.sliderValue = (float)nowAddLevelUpExp / addLevelUpExp;
            mainCard.SetLevel(addLevel);
        }
    }
}
