/*
 * Plays the result screen for a box hunt. Init lowers the bottom menu, stores the hunt type and
 * drops, and shows the once or ten layout with its drop items hidden. It then sets the retry
 * buttons and fills the labels and icons. After 1.8 seconds PlayShanGuang turns on the flash
 * object, and 0.2 seconds later ShowItems reveals the drops. ContinueHunt asks for another hunt
 * with the current box and key, while ExitHunt restores the mall and bottom menu and destroys this
 * object.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class GameUI_Ctrl_MallBoxHuntEffect : MonoBehaviour
{
    public static GameUI_Ctrl_MallBoxHuntEffect Ins;
    public GameObject huntOnceObj;
    public GameObject huntTenObj;
    public GameObject huntDropItemObj;
    public GameObject huntDropItemsObj;
    public GameObject btsObj0;
    public GameObject btsObj1;
    public GameObject shanGuangObj;
    public UITexture onceIconTex;
    public UITexture[] tenIconTexs;
    public UILabel onceNameLabel;
    public UILabel onceCountLabel;
    public UILabel[] tenNameLabels;
    public UILabel[] tenCountLabels;
    /// <summary>
    /// drops and huntType are set by Init and read later by SetBtnState, the delayed ShowItems,
    /// ContinueHunt and ExitHunt, so Init must run before any of them.
    /// </summary>
    List<GameDropCtrl> drops;
    HuntTreasureType huntType;

    void Start()
    {

    }

    void Update()
    {

    }

    public void Init(HuntTreasureType tempHuntType, List<GameDropCtrl> tempDrops)
    {
        // Lowered here and raised again in ExitHunt.
        GameUI_DownMenu.Ins.Low();
        drops = tempDrops;
        huntType = tempHuntType;
        if (huntType == HuntTreasureType.ONCE)
        {
            huntOnceObj.SetActive(true);
            huntTenObj.SetActive(false);
            // The drop item objects start hidden; ShowItems turns them on after the flash.
            huntDropItemObj.SetActive(false);
        }
        else
        {
            huntOnceObj.SetActive(false);
            huntTenObj.SetActive(true);
            huntDropItemsObj.SetActive(false);
        }
        // Runs after huntType is assigned because it picks the box and key threshold from it.
        SetBtnState();
        InitData(huntType, drops);
        // Starts the timed reveal: the flash comes at 1.8 seconds and the items 0.2 seconds after
        // that.
        Invoke("PlayShanGuang", 1.8f);
        
    }

    void InitData(HuntTreasureType type, List<GameDropCtrl> drops)
    {
        if (type == HuntTreasureType.ONCE)
        {
            // Once mode shows only the first drop, so the list must hold at least one entry.
            GameDropCtrl dropData = drops[0];

            onceNameLabel.text = GameTools.GetDropName(dropData.type, dropData.id);
            onceCountLabel.text = "X" + dropData.count.ToString();
            onceIconTex.mainTexture = GameTools.GetDropTexture(dropData.type, dropData.id);
        }
        else
        {
            // HandleData returns at most ten entries when given more than ten, and the ten label,
            // count and icon arrays must have at least as many entries as the returned list.
            List<GameDropCtrl> tempDrops = HandleData(drops);
            Debug.Log(tempDrops.Count);
            for(int i=0;i<tempDrops.Count;i++)
            {
                GameDropCtrl dropData = tempDrops[i];
                tenNameLabels[i].text = GameTools.GetDropName(dropData.type, dropData.id);
                tenCountLabels[i].text = "X" + dropData.count.ToString();
                tenIconTexs[i].mainTexture = GameTools.GetDropTexture(dropData.type, dropData.id);
            }
        }
    }

    /// <summary>
    /// Lists of ten or fewer come back unchanged. For longer lists every non-card drop is kept, and
    /// the card drops are folded into the slots that remain so the result has ten entries.
    /// </summary>
    List<GameDropCtrl> HandleData(List<GameDropCtrl> drops)
    {
        if (drops.Count > 10)
        {
            List<GameDropCtrl> tempCartData = new List<GameDropCtrl>();
            List<GameDropCtrl> tempData = new List<GameDropCtrl>();
            foreach (GameDropCtrl d in drops)
            {
                if (d.type == DropType.CARD)
                {
                    tempCartData.Add(d);
                }
                else
                {
                    tempData.Add(d);
                }
            }
            // This is the number of slots left for cards once every non-card drop is placed. If
            // non-card drops already fill ten or more, only the first ten of them are returned.
            int nowTempCount=10- (drops.Count - tempCartData.Count);
            if (nowTempCount <= 0)
            {
                return tempData.GetRange(0, 10);
            }
            int allCardCount = tempCartData.Count;
            // One card is taken every count entries, and each taken card stands for count cards,
            // with the last one taking the rest. Example: 15 drops with 6 non-card and 9 cards
            // give 4 slots and count 2. Cards 0, 2, 4 and 6 are used with counts 2, 2, 2 and 3,
            // which total 9, and the result has 6 + 4 = 10 entries.
            int count = allCardCount / nowTempCount;
            for (int i = 0; i < nowTempCount; i++)
            {
                GameDropCtrl tempDropCard = tempCartData[i*count];
                if (i < nowTempCount-1)
                {
                    tempDropCard.count = count;
                    allCardCount -= count;
                }
                else
                {
                    tempDropCard.count = allCardCount;                 
                }
                tempData.Add(tempDropCard);
            }
            return tempData;
        }
        else
        {
            return drops;
        }
    }

    void PlayShanGuang()
    {
        shanGuangObj.SetActive(true);
        // The items appear 0.2 seconds after the flash starts.
        Invoke("ShowItems",0.2f);
    }

    public void ShowItems()
    {
        if (huntType == HuntTreasureType.ONCE)
        {
            huntOnceObj.SetActive(true);
            huntTenObj.SetActive(false);
            huntDropItemObj.SetActive(true);
        }
        else
        {
            huntOnceObj.SetActive(false);
            huntTenObj.SetActive(true);
            huntDropItemsObj.SetActive(true);
        }
    }

    public void ExitHunt()
    {
        // The city camera may not exist, so control is only handed back when it does.
        if (CityCameraMoveCtrl.Ins != null)
        {
            CityCameraMoveCtrl.Ins.CityCameraControl(true);
        }
        GameTools.ReleaseAtlas(gameObject);
        gameObject.SetActive(false);
        GameUI_Mall.instance.CloseUI(GameUIType.NONE);
        // Undoes the Low call made in Init.
        GameUI_DownMenu.Ins.High();
        // The mall is told which effect type was shown before its UI object is instantiated again.
        if (huntType == HuntTreasureType.ONCE)
        {
            GameUI_Con_Mall.Ins.SetOpenType(GachaEffectType.HuntTreasureOnce);
        }
        else
        {
            GameUI_Con_Mall.Ins.SetOpenType(GachaEffectType.HuntTreasureTen);
        }
        GameUI_Con_Mall.Ins.InstanceUIObj();
        Destroy(gameObject);
    }

    public void ContinueHunt()
    {
        if (huntType == HuntTreasureType.ONCE)
        {
            // Requests another hunt of the same kind with the box and key ids currently held by
            // the box screen.
            GameMall.Instance.GameHuntTreasureOnce(GameUI_Ctrl_MallBOX.Ins.boxId, GameUI_Ctrl_MallBOX.Ins.keyId);
        }
        else
        {
            GameMall.Instance.GameHuntTreasureTen(GameUI_Ctrl_MallBOX.Ins.boxId, GameUI_Ctrl_MallBOX.Ins.keyId,0,0);
        }
    }

    /// <summary>
    /// Shows btsObj0 when the player holds enough boxes and keys for another hunt of the same kind,
    /// and btsObj1 otherwise. A once hunt needs one of each and a ten hunt needs ten of each. Ids
    /// missing from the item data count as zero.
    /// </summary>
    void SetBtnState()
    {
        GameUI_Ctrl_MallBOX tempGameUI_Ctrl_MallBOX = GameUI_Ctrl_MallBOX.Ins;
        int boxCount = 0;
        int keyCount = 0;
        if (GameItemData.Instance.datas.ContainsKey(tempGameUI_Ctrl_MallBOX.boxId))
        {
            boxCount = GameItemData.Instance.datas[tempGameUI_Ctrl_MallBOX.boxId].count;
        }
        if(GameItemData.Instance.datas.ContainsKey(tempGameUI_Ctrl_MallBOX.keyId))
        {
            keyCount = GameItemData.Instance.datas[tempGameUI_Ctrl_MallBOX.keyId].count;
        }
        if (huntType == HuntTreasureType.ONCE)
        {
            if (boxCount > 0 && keyCount > 0)
            { 
                btsObj0.SetActive(true);
                btsObj1.SetActive(false);
            }
            else
            {
                btsObj0.SetActive(false);
                btsObj1.SetActive(true);
            }
        }
        else
        {
            if (boxCount >= 10 && keyCount >= 10)
            {
                btsObj0.SetActive(true);
                btsObj1.SetActive(false);
            }
            else
            {
                btsObj0.SetActive(false);
                btsObj1.SetActive(true);
            }
        }
    }
}
