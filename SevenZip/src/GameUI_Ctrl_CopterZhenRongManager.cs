/*
 * Runs the lineup screen, where pets are dragged from lineup slots into fight slots before a tower
 * battle. Init reads GameTeam.Instance.teams to fill both rows and count the filled lineup slots.
 * Each item's release calls MoveToDestinationNew, which swaps, places or returns cards by
 * rewriting nowIndex and positions, keeping hasFightCounts within needFightCounts. Fight builds
 * six ordered Fighter slots from the cards in fight slots, while the two preset buttons send the
 * stored list for clickIndex. Every exit path calls Release, which destroys this object.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class GameUI_Ctrl_CopterZhenRongManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the most recently awakened manager; each item's Drop reaches the manager
    /// through it.
    /// </summary>
    public static GameUI_Ctrl_CopterZhenRongManager Ins;
    public GameUI_Ctrl_CopterZhenRongItem[] originalItems;
    public GameUI_Ctrl_CopterZhenRongItem[] fightItems;
    public Transform middleLineTr;
    public Transform[] originalTranPoses;
    public Transform[] fightTranPoses;
    public UILabel petCountsLabel;
    public GameObject allZRBtObj;//限时挑战 "一键布阵" Button 
    public GameObject recomZRBtObj;//限时挑战 激活该物体，显示 “推荐布阵” Button
    public GameObject chuzhanStateObj;
    /// <summary>
    /// Largest number of pets allowed in fight slots; each placement from the lineup is checked
    /// against it.
    /// </summary>
    public int needFightCounts;

    /// <summary>
    /// Pets now in fight slots. It rises when a lineup card enters an empty fight slot and falls
    /// when a fight card is dropped below the middle line.
    /// </summary>
    private int hasFightCounts;
    //天空之耀的挑战难度索引	
    public int clickIndex;
    /// <summary>
    /// Indices of lineup slots that hold a card; rebuilt on each Init.
    /// </summary>
    private List<int> openIndexs;
    void Awake()
    {
        Ins = this;
    }

    public void Init()
    {
        GameUI_GameCopter.instance.normalTitle.SetActive(false);
        openIndexs = new List<int>();
        hasFightCounts = 0;
        RefreshUIState();
        //初始战斗位置的position上的宠物信息
        for (int i=0;i<fightItems.Length;i++)
        {
            GameUI_Ctrl_CopterZhenRongItem itemCtrl = fightItems[i];
            // teams is indexed with the same i as fightItems, so fight slot i takes team i's open
            // flag, and that flag decides whether the slot can receive a drop.
            GameTeamCtrl teamCtrl = GameTeam.Instance.teams[i];
            itemCtrl.ifCanDrag = false;
            itemCtrl.qiPaoObj.SetActive(false);
            int realIndex = i + 6;//战斗栏的index = 6+i
            itemCtrl.nowIndex = itemCtrl.originalIndex = realIndex;
            if (teamCtrl != null && teamCtrl.open)
            {
                itemCtrl.ifOpen = true;
                itemCtrl.tagObj.SetActive(false);
            }
            else
            {
                itemCtrl.tagObj.SetActive(true);
                itemCtrl.ifOpen = false;
            }
        }

        //初始阵容位置的position上的宠物信息
        int fullCount = 0;
        for (int i=0;i<originalItems.Length;i++)
        {
            GameUI_Ctrl_CopterZhenRongItem itemCtrl = originalItems[i];
            int realIndex = i;
            itemCtrl.nowIndex = itemCtrl.originalIndex = realIndex;
            GameTeamCtrl tempTeam = GameTeam.Instance.teams[i];
            if (tempTeam != null && tempTeam.open)
            {
                itemCtrl.ifOpen = true;
                // Only open slots with a card become draggable and count toward fullCount.
                if (tempTeam.card != null)
                {
                    itemCtrl.ifCanDrag = true;
                    itemCtrl.qiPaoObj.SetActive(true);
                    itemCtrl.tagObj.SetActive(false);
                    itemCtrl.nameLabel.text = tempTeam.card.data.name;
                    // The sprite name is Quality_ plus the numeric quality; quality 3 gives
                    // Quality_3.
                    itemCtrl.qualitySprite.spriteName = "Quality_" + (int)tempTeam.card.quality;
                    Texture tempTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(tempTeam.card.data.icon);
                    itemCtrl.iconTex.mainTexture = tempTexture;
                    itemCtrl.attackLabel.text = tempTeam.card.attackValue.ToString();
                    itemCtrl.defLabel.text =  tempTeam.card.CardDefVal.ToString();
                    itemCtrl.hpLabel.text = tempTeam.card.hpValue.ToString();
                    fullCount++;
                    openIndexs.Add(i);
                }
                else
                {
                    itemCtrl.ifCanDrag = false;
                    itemCtrl.qiPaoObj.SetActive(false);
                    itemCtrl.tagObj.SetActive(false);
                }
            }
            else
            {
                itemCtrl.ifCanDrag = false;
                itemCtrl.ifOpen = false;
                itemCtrl.qiPaoObj.SetActive(false);
            }
            
        }
        // When more pets are filled than may fight, the recommend button shows, otherwise the
        // fill-all button; needFightCounts 3 with 5 filled shows recommend.
        if (needFightCounts < fullCount)
        {
            recomZRBtObj.SetActive(true);
            allZRBtObj.SetActive(false);
        }
        else if (needFightCounts >= fullCount)
        {
            recomZRBtObj.SetActive(false);
            allZRBtObj.SetActive(true);
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void RefreshUIState()
    {
        // Shows placed over allowed, such as 2/5; chuzhanStateObj is visible only while no pet is
        // placed.
        petCountsLabel.text = hasFightCounts + "/"+ needFightCounts;
        if (hasFightCounts > 0)
        {
            chuzhanStateObj.SetActive(false);
        }
        else
        {
            chuzhanStateObj.SetActive(true);
        }
    }

    private int GetDestinationDropIndex(Vector2 selfPos, int index)
    {
        // Six distances, one per fight slot; both loops read fightItems at indices 0 to 5.
        float[] dropDisArr = new float[6];
        if (selfPos.y > middleLineTr.position.y)
        {
            for (int i = 0; i < fightItems.Length; i++)
            {
                if (fightItems[i].ifOpen)
                {
                    dropDisArr[i] = Vector2.Distance(new Vector2(fightTranPoses[i].transform.position.x, fightTranPoses[i].transform.position.y), selfPos);
                }
                else
                {
                    // Closed slots get a very large distance, and the ifOpen test below skips them
                    // as well.
                    dropDisArr[i] = 100000000;
                }
            }
            float minDis = 10000000;
            // If no fight slot is open, minIndex stays 0.
            int minIndex = 0;
            for (int i = 0; i < dropDisArr.Length; i++)
            {
                if (minDis > dropDisArr[i] && fightItems[i].ifOpen)
                {
                    minDis = dropDisArr[i];
                    minIndex = i;
                }
            }
            return fightItems[minIndex].originalIndex;
        }
        else
        {
            return index;
        }
    }

    public void MoveToDestinationNew(Transform mTrans, int index)
    {
        // Only x and y count; the y value is compared with the middle line to choose between the
        // fight area and the lineup area.
        Vector2 selfPos = new Vector2(mTrans.position.x, mTrans.position.y);
        if (selfPos.y > middleLineTr.position.y)
        {
            int realDropIndex = GetDestinationDropIndex(selfPos, index);

            // Looks for a lineup card already sitting in the target fight slot.
            GameUI_Ctrl_CopterZhenRongItem item = GetCurPosPetItem(realDropIndex);
            if (item != null)
            {
                // The dragged card is already in a fight slot, so the two cards trade nowIndex and
                // positions. Card 1 at slot 7 dropped onto card 4 at slot 9 ends at 9, and card 4
                // ends at 7; hasFightCounts is unchanged.
                if (originalItems[index].nowIndex >= 6)
                {
                    int tempVal = originalItems[index].nowIndex;
                    originalItems[index].nowIndex = originalItems[item.originalIndex].nowIndex;
                    originalItems[item.originalIndex].nowIndex = tempVal;
                    originalItems[index].transform.position = fightTranPoses[originalItems[index].nowIndex - 6].position;
                    originalItems[item.originalIndex].transform.position = fightTranPoses[tempVal - 6].position;
                }
                else
                {
                    // A card from the lineup takes the slot, and the card that was there goes back
                    // to its own lineup slot, so the count stays the same.
                    originalItems[index].nowIndex = realDropIndex;
                    originalItems[index].transform.position = fightTranPoses[realDropIndex - 6].position;
                    originalItems[item.originalIndex].nowIndex = originalItems[item.originalIndex].originalIndex;
                    originalItems[item.originalIndex].transform.position = originalTranPoses[item.originalIndex].position;
                }
            }
            else
            {
                //从阵容的阵型中把宠物拉倒战斗阵型中
                if (originalItems[index].nowIndex >= 6)
                {
                    // Empty target while moving between fight slots: the target's placeholder item
                    // is moved to the old slot's position and deactivated.
                    fightItems[realDropIndex - 6].transform.position = fightTranPoses[originalItems[index].nowIndex - 6].position;
                    fightItems[realDropIndex - 6].gameObject.SetActive(false);
                    originalItems[index].nowIndex = realDropIndex;
                    originalItems[index].transform.position = fightTranPoses[realDropIndex - 6].position;
                }
                else
                {
                    // One more pet would pass the limit, so the card snaps back and a centered
                    // message shows; needFightCounts 3 with 3 placed rejects a fourth. The early
                    // return skips RefreshUIState.
                    if (hasFightCounts + 1 > needFightCounts)
                    {
                        originalItems[index].nowIndex = originalItems[index].originalIndex;
                        originalItems[index].transform.position = originalTranPoses[originalItems[index].originalIndex].position;
                        GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_132));
                        GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
                        return;
                    }
                    else
                    {
                        // Placement accepted: the count rises and the slot's placeholder is hidden
                        // before the card takes the slot.
                        hasFightCounts++;
                        fightItems[realDropIndex - 6].nowIndex = originalItems[index].nowIndex;
                        fightItems[realDropIndex - 6].transform.position = originalTranPoses[index].position;
                        fightItems[realDropIndex - 6].gameObject.SetActive(false);
                        originalItems[index].nowIndex = realDropIndex;
                        originalItems[index].transform.position = fightTranPoses[realDropIndex - 6].position;
                        originalItems[index].ifCanDrag = true;
                    }
                }
            }
        }
        else
        {
            int realDropIndex = GetDestinationDropIndex(selfPos, index);
            // A card leaving a fight slot restores that slot's placeholder position and lowers the
            // count; a lineup card just snaps back to its own slot.
            if (originalItems[index].nowIndex >= 6)
            {
                fightItems[originalItems[index].nowIndex - 6].nowIndex = originalItems[index].nowIndex;
                fightItems[originalItems[index].nowIndex - 6].transform.position = fightTranPoses[originalItems[index].nowIndex - 6].position;
                hasFightCounts--;
            }
            originalItems[index].nowIndex = originalItems[index].originalIndex;
            originalItems[index].transform.position = originalTranPoses[originalItems[index].originalIndex].position;
        }
        // The label and state marker refresh after every accepted move.
        RefreshUIState();
    }

    /// <summary>
    /// Linear search by nowIndex; null means no lineup card occupies that slot.
    /// </summary>
    private GameUI_Ctrl_CopterZhenRongItem GetCurPosPetItem(int index)
    {
        foreach (GameUI_Ctrl_CopterZhenRongItem item in originalItems)
        {
            if (item.nowIndex == index)
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// Both preset buttons send the same playerDic entry for clickIndex cast to
    /// ChallengeDifficulty; Release runs first.
    /// </summary>
    public void OriginalZRFight()
    {
        Release();
        GameUI_Ctrl_CopterItemManager.Ins.FightAfterChooseZR(GameCopter.Instance.playerDic[(ChallengeDifficulty)clickIndex]);
    }

    public void RecommendZRFight()
    {
        Release();
        GameUI_Ctrl_CopterItemManager.Ins.FightAfterChooseZR(GameCopter.Instance.playerDic[(ChallengeDifficulty)clickIndex]);
    }

    public void Fight()
    {
        // Null means no card sits in a fight slot; a centered message shows and the screen stays
        // open.
        List<Fighter> zrFigters = GetManualZRFighters();
        if (zrFigters == null)
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_133));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
        }
        else
        {
            Release();
            GameUI_Ctrl_CopterItemManager.Ins.FightAfterChooseZR(zrFigters);

        }
    }

    private List<Fighter> GetManualZRFighters()
    {
        // Six positions, one per fight slot, start as null so that fighters can be set by slot
        // number.
        List<Fighter> zrFighters = new List<Fighter>(6);
        for(int i=0;i<6;i++)
        {
            zrFighters.Add(null);
        }

        int tempNum = 0;
        foreach (GameUI_Ctrl_CopterZhenRongItem item in originalItems)
        {
            if (item.ifOpen)
            {
                if (item.nowIndex >= 6)
                {
                    int originalIndex = item.originalIndex;
                    GameTeamCtrl gameTeamCtrl = GameTeam.Instance.teams[originalIndex];
                    // The fight position is written into the shared team entry even when that
                    // entry has no card.
                    gameTeamCtrl.index = item.nowIndex - 6;
                    if (gameTeamCtrl.card != null)
                    {
                        Fighter tempFighter = new Fighter();
                        tempFighter.InitData(gameTeamCtrl);
                        // A card in slot 8 fills position 2; positions with no card stay null.
                        zrFighters[item.nowIndex - 6] = tempFighter;
                        tempNum++;
                    }
                }
            }
        }
        if (tempNum == 0)
        {
            return null;
        }
        return zrFighters;
    }

    /// <summary>
    /// Closing clears isCopterWin, resets the close button target, restores the shared title and
    /// returns to the list panel.
    /// </summary>
    public void ClickClose()
    {
        Release();
        GameUI_GameCopter.instance.closeBtMsg.target = GameUI_GameCopter.instance.gameObject;
        GameCopter.Instance.isCopterWin = false;
        GameUI_GameCopter.instance.normalTitle.SetActive(true);
        GameUI_GameCopter.instance.ShowListPanel();
    }

    private void Release()
    {
        for (int i = 0; i < originalItems.Length; i++)
        {
            originalItems[i].Release();
        }
        for (int i = 0; i < fightItems.Length; i++)
        {
            fightItems[i].Release();
        }
        // Unity carries out Destroy at the end of the frame, so the callers' calls after Release
        // still run.
        Destroy(gameObject);
        // Unloads assets that are no longer referenced and then forces a garbage collection.
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }


}
