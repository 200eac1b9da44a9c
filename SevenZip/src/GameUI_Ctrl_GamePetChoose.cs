/*
 * Lets the player pick pets (cards) from a scrolling list whose contents and selection rules
 * depend on bagType. Init or Ref fetches the card list into gamePetList and queues at most seven
 * pet IDs in ids. Update then builds one item object per frame from that queue, or, after Ref,
 * reassigns the existing items one per frame through refIndex. Once the queue is empty and the
 * list holds seven or more cards, Update calls CheckPos each frame, which moves the item at one
 * end of the seven to the other end as the view scrolls past triggerObj. ClickCtrl records choices
 * in ID strings or ID dictionaries, and CheckState reapplies the choose tag whenever an item is
 * given a new pet.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameUI_Ctrl_GamePetChoose : MonoBehaviour {
    /// <summary>
    /// Selects which card source, empty-state handling and selection rule Init, Ref, CheckState and
    /// ClickCtrl apply. In Init and Ref, any value without its own case falls into the default
    /// branch, which filters by nature.
    /// </summary>
    public PetBagType bagType;
    /// <summary>
    /// Set by Init and Ref when gamePetList holds seven or more cards; while true and no IDs are
    /// queued, Update calls CheckPos every frame.
    /// </summary>
    public bool needChange;
    /// <summary>
    /// Only the default branch of Init and Ref reads this, passing it to GetNatureCards as the key
    /// into allCardDic.
    /// </summary>
    public eCardNature nature;
    /// <summary>
    /// Cap on the size of meltList in the MELT branch of ClickCtrl, also shown as the denominator
    /// of nowChooseCount.
    /// </summary>
    public int maxChooseCount;
    /// <summary>
    /// Reference point in world space; CheckPos measures the vertical offsets of the top and bottom
    /// items from it.
    /// </summary>
    public UnityEngine.GameObject triggerObj;
    /// <summary>
    /// Shows chosen count against the limit for MELT and UPDATEOTHER; Init disables it and its name
    /// label for most single-choice modes.
    /// </summary>
    public UILabel nowChooseCount;
    public UILabel nowChooseCountName;

    /// <summary>
    /// Items last tapped in each single-choice mode; ClickCtrl clears the tag on the stored item
    /// before tagging the new one. TEAM, STONE and EVOLUTION all share nowChooseTeamCtrl.
    /// </summary>
    public GameUI_Ctrl_PetBag nowChooseTeamCtrl;
    public GameUI_Ctrl_PetBag nowChooseTrainCtrl;
    public GameUI_Ctrl_PetBag nowChooseUpdateMainCtrl;
    public GameUI_Ctrl_PetBag nowChooseUpdateOtherCtrl;
    public GameUI_Ctrl_PetBag nowChooseEducateCtrl;
    public GameUI_Ctrl_PetBag nowChooseMeltDownCtrl;
    public GameUI_Ctrl_PetBag nowChooseAdvCtrl;
    public GameUI_Ctrl_PetBag nowChooseMegaCtrl;
    public GameUI_Ctrl_PetBag nowChooseInheritMainCtrl;
    public GameUI_Ctrl_PetBag nowChooseInheritDeputyCtrl;

    /// <summary>
    /// Chosen pet IDs per single-choice mode. Because CheckPos reuses item objects for other pets,
    /// CheckState compares these strings, not the stored items, to decide which item shows the
    /// choose tag. TEAM and STONE both use teamId.
    /// </summary>
    public string updatePetId;
    public string educatePetId;
    public string teamId;
    public string trainId;
    public string meltDownId;
    public string evolutionId;
	public string advId;
    public string megaId;
    public string InheritMainId;
    public string InheritDeputyId;

    /// <summary>
    /// Item objects built so far, in on-screen order from the top; each item's index field is its
    /// position in gamePetList, which CheckPos shifts by seven when it moves an item between the
    /// ends.
    /// </summary>
    public List<GameUI_Ctrl_PetBag> pets = new List<GameUI_Ctrl_PetBag>();
    /// <summary>
    /// Multi-choice selections used as ID sets: only the keys matter and every value added is null.
    /// bagChoose serves PETBAG, upgradeList serves UPDATEOTHER and meltList serves MELT.
    /// </summary>
    public Dictionary<string, string> bagChoose = new Dictionary<string, string>();
    public Dictionary<string, string> upgradeList = new Dictionary<string, string>();
    public Dictionary<string, string> meltList = new Dictionary<string, string>();
    /// <summary>
    /// Passed to GameCards when fetching the UPDATEOTHER and Educate lists; nothing in this class
    /// adds to it.
    /// </summary>
    public Dictionary<string, string> removeList = new Dictionary<string, string>();

    //Init 和 update 函数内容相同  但是初始化加载不需要在update这么多帧内完成
    //update作用是将底层gameobject 根据 gamepetlist做动态数据更新。
    public GameObject hide;
    /// <summary>
    /// Full card list for the current mode; each built item shows the entry at its own index.
    /// </summary>
    public List<GameCardCtrl> gamePetList;
    /// <summary>
    /// Vertical spacing between items: item i sits at (startPosX, startPosY - offect * i), and
    /// seven times this is how far CheckPos moves a reused item.
    /// </summary>
    public float offect;
    public float startPosX;
    public float startPosY;
    /// <summary>
    /// Enabled only when gamePetList is empty after Init or Ref.
    /// </summary>
    public UILabel emptyTag;
    /// <summary>
    /// Template cloned by MakeOnePet; the clone must carry a GameUI_Ctrl_PetBag component.
    /// </summary>
    public GameObject baseItem;
    /// <summary>
    /// Parent of every built item; its active state also decides in Update whether MakeOver or
    /// CheckPos runs once the queue is empty.
    /// </summary>
    public UITable tableItem;

    /// <summary>
    /// First-in, first-out queue of pet IDs still to be built into items; Update takes one per
    /// frame through MakeOnePet, and CheckPos waits until it is empty.
    /// </summary>
    public List<string> ids = new List<string>();


    /// <summary>
    /// If no items exist and none are queued, Init builds the queue from scratch. Otherwise Ref
    /// reuses the existing items, since Init only appends to ids and would add items after those
    /// already built.
    /// </summary>
    public void ChangeNature(eCardNature _nature) {
        nature = _nature;
        if (pets.Count == 0 && ids.Count == 0) {
            Init();
        } else {
            Ref();
        }
    }

    /// <summary>
    /// Calls Clear on every built item and on the stored chosen items, then drops those references.
    /// The ID queue, the chosen-ID strings and the dictionaries are kept, and emptyTag is set to
    /// null, which Init and Ref dereference without a check.
    /// </summary>
    public void Clear() {
        for (int i = 0; i < pets.Count; i++) {
            pets[i].Clear();
            pets[i] = null;
        }
        pets.Clear();
        if (nowChooseTeamCtrl != null) {
            nowChooseTeamCtrl.Clear();
            nowChooseTeamCtrl = null;
        }
        if (nowChooseTrainCtrl != null) {
            nowChooseTrainCtrl.Clear();
            nowChooseTrainCtrl = null;
        }
        if (nowChooseUpdateMainCtrl != null) {
            nowChooseUpdateMainCtrl.Clear();
            nowChooseUpdateMainCtrl = null;
        }
        if (nowChooseUpdateOtherCtrl != null) {
            nowChooseUpdateOtherCtrl.Clear();
            nowChooseUpdateOtherCtrl = null;
        }
        if (nowChooseEducateCtrl != null) {
            nowChooseEducateCtrl.Clear();
            nowChooseEducateCtrl = null;
        }
        if (nowChooseAdvCtrl != null) {
            nowChooseAdvCtrl.Clear();
            nowChooseAdvCtrl = null;
        }
        if (nowChooseInheritMainCtrl != null) {
            nowChooseInheritMainCtrl.Clear();
            nowChooseInheritMainCtrl = null;
        }
        if (nowChooseInheritDeputyCtrl != null) {
            nowChooseInheritDeputyCtrl.Clear();
            nowChooseInheritDeputyCtrl = null;
        }
        emptyTag = null;
    }

     /// <summary>
     /// Fetches the list for bagType, sets the empty tag, hide and the count labels, and queues up
     /// to seven IDs; it builds no items itself, because Update does that one per frame. Unlike
     /// Ref, it disables the count labels for most single-choice modes.
     /// </summary>
     public void Init() {

        switch (bagType) {
        case PetBagType.PETBAG:
            gamePetList = GetBagCard();
            if (gamePetList.Count == 0) {
                emptyTag.enabled = true;
            } else {
                emptyTag.enabled = false;
            }
            hide.SetActive(true);
            // Each fresh PETBAG load starts with no multi-choice selection, so hide is shown.
            bagChoose.Clear();
            break;

        case PetBagType.UPDATEOTHER:
            gamePetList = GetUpgradeCards();
            if (gamePetList.Count == 0) {
                emptyTag.enabled = true;
            } else {
                emptyTag.enabled = false;
            }
            // upgradeList is kept across reloads, so hide reflects whether anything is still
            // chosen, and the count is shown against the fixed cap of eight that ClickCtrl
            // enforces.
            if (upgradeList.Keys.Count > 0) {
                hide.SetActive(false);
            } else {
                hide.SetActive(true);
            }
            nowChooseCount.text = upgradeList.Keys.Count.ToString() + "/8";
            break;

        case PetBagType.Educate:
            // Clearing the stored item makes CheckState return early for Educate, so items built
            // after this get no tag restored until a tap picks a new choice.
            educatePetId = string.Empty;
            nowChooseEducateCtrl = null;
            gamePetList = GetEducateCards();
            if (gamePetList.Count == 0) {
                emptyTag.enabled = true;
            } else {
                emptyTag.enabled = false;
            }
            hide.SetActive(true);
            nowChooseCount.enabled = false;
            nowChooseCountName.enabled = false;
            break;

        case PetBagType.TEAM:
            teamId = string.Empty;
            gamePetList = GetTeamCards();
            if (gamePetList.Count == 0) {
                emptyTag.enabled = true;
            } else {
                emptyTag.enabled = false;
            }
            nowChooseCount.enabled = false;
            nowChooseCountName.enabled = false;
            break;

        case PetBagType.STONE:
            // STONE uses the same team list and the same teamId as TEAM.
            teamId = string.Empty;
            gamePetList = GetTeamCards();
            if (gamePetList.Count == 0) {
                emptyTag.enabled = true;
            } else {
                emptyTag.enabled = false;
            }
            nowChooseCount.enabled = false;
            nowChooseCountName.enabled = false;
            break;

        case PetBagType.TRAIN:
            gamePetList = GetTrainCard();
            if (gamePetList.Count == 0) {
                emptyTag.enabled = true;
            } else {
                emptyTag.enabled = false;
            }
            nowChooseCount.enabled = false;
            nowChooseCountName.enabled = false;
            break;

        case PetBagType.MEGA:
            megaId = string.Empty;
            gamePetList = GetMegaCard();
            if (gamePetList.Count == 0) {
                emptyTag.enabled = true;
            } else {
                emptyTag.enabled = false;
            }
            nowChooseCount.enabled = false;
            nowChooseCountName.enabled = false;
            break;

        case PetBagType.MELT:
            gamePetList = GetMeltCard();
            if (gamePetList.Count == 0) {
                emptyTag.enabled = true;
            } else {
                emptyTag.enabled = false;
            }
            // meltList is not cleared here, so an earlier selection still counts: three chosen
            // with maxChooseCount 10 shows 3/10.
            nowChooseCount.text = meltList.Keys.Count.ToString() + "/" + maxChooseCount.ToString();
            break;

        case PetBagType.MELTDOWN:
            meltDownId = string.Empty;
            gamePetList = GetMeltDownCard();
            if (gamePetList.Count == 0) {
                emptyTag.enabled = true;
            } else {
                emptyTag.enabled = false;
            }
            nowChooseCount.enabled = false;
            nowChooseCountName.enabled = false;
            break;

        case PetBagType.EVOLUTION:
            gamePetList = GetEvolutionCard();
            if (gamePetList.Count == 0) {
                // EVOLUTION and ADV show the empty tag with its text blanked.
                emptyTag.text = string.Empty;
                emptyTag.enabled = true;
            } else {
                emptyTag.enabled = false;
            }
            nowChooseCount.enabled = false;
            nowChooseCountName.enabled = false;
            break;

        case PetBagType.ADV:
            gamePetList = GetAdvCard();
            if (gamePetList.Count == 0) {
                emptyTag.text = string.Empty;
                emptyTag.enabled = true;
            } else {
                emptyTag.enabled = false;
            }
            nowChooseCount.enabled = false;
            nowChooseCountName.enabled = false;
            break;

        case PetBagType.INHERITDEPUTY:
            gamePetList = GetInheritDeputy();
            if (gamePetList.Count == 0) {
                emptyTag.enabled = true;
            } else {
                emptyTag.enabled = false;
            }
            hide.SetActive(true);
            nowChooseCount.enabled = false;
            nowChooseCountName.enabled = false;
            bagChoose.Clear();
            break;
        case PetBagType.INHERITMAIN:
            gamePetList = GetInheritMain();
            if (gamePetList.Count == 0) {
                emptyTag.enabled = true;
            } else {
                emptyTag.enabled = false;
            }
            hide.SetActive(true);
            nowChooseCount.enabled = false;
            nowChooseCountName.enabled = false;
            bagChoose.Clear();
            break;

        default:    //切换属性
            gamePetList = GetNatureCards(bagType, nature);
            if (gamePetList.Count == 0) {
                emptyTag.enabled = true;
            } else {
                emptyTag.enabled = false;
            }
            if (hide != null)
                hide.SetActive(true);
            break;
        }

        //如果卡牌数不少于七，则需要跳转
        if (gamePetList.Count >= 7) {
            needChange = true;
        } else {
            needChange = false;
        }

        //获取前7个卡牌的ID
        int idIndex = gamePetList.Count;
        // Example: with four cards, i runs from 0 to 6 but only 0 to 3 pass the check, so four IDs
        // are queued; with twenty cards only the first seven are. ids is appended to, not cleared,
        // so it must be empty beforehand.
        for (int i = 0; i < 7; i++) {
            if (i <= idIndex - 1) {
                ids.Add(gamePetList[i].id);
            }
        }
    }

    /// <summary>
    /// Set by Ref; while true, Update points pets[refIndex] at gamePetList[refIndex], one item per
    /// frame, and clears the flag once refIndex reaches pets.Count.
    /// </summary>
    public bool NeedRef = false;
    public int refIndex;
    /// <summary>
    /// Same per-mode fetch as Init, but for when items already exist. Instead of rebuilding, it
    /// starts the reassignment in Update from index 0, queues extra IDs if the new list is longer
    /// than what is built, and resets the panel position. It leaves the enabled state of the count
    /// labels as it was.
    /// </summary>
    public void Ref()
    {
        switch (bagType)
        {
            case PetBagType.PETBAG:
                gamePetList = GetBagCard();
                if (gamePetList.Count == 0)
                {
                    emptyTag.enabled = true;
                }
                else
                {
                    emptyTag.enabled = false;
                }
                hide.SetActive(true);
                bagChoose.Clear();
                break;

            case PetBagType.UPDATEOTHER:
                gamePetList = GetUpgradeCards();
                if (gamePetList.Count == 0)
                {
                    emptyTag.enabled = true;
                }
                else
                {
                    emptyTag.enabled = false;
                }
                if (upgradeList.Keys.Count > 0)
                {
                    hide.SetActive(false);
                }
                else
                {
                    hide.SetActive(true);
                }
                nowChooseCount.text = upgradeList.Keys.Count.ToString() + "/8";
                break;

            case PetBagType.Educate:
                educatePetId = string.Empty;
                nowChooseEducateCtrl = null;
                gamePetList = GetEducateCards();
                if (gamePetList.Count == 0)
                {
                    emptyTag.enabled = true;
                }
                else
                {
                    emptyTag.enabled = false;
                }
                hide.SetActive(true);
                break;

            case PetBagType.TEAM:
                teamId = string.Empty;
                gamePetList = GetTeamCards();
                if (gamePetList.Count == 0)
                {
                    emptyTag.enabled = true;
                }
                else
                {
                    emptyTag.enabled = false;
                }
                break;

            case PetBagType.STONE:
                teamId = string.Empty;
                gamePetList = GetTeamCards();
                if (gamePetList.Count == 0)
                {
                    emptyTag.enabled = true;
                }
                else
                {
                    emptyTag.enabled = false;
                }
                break;
            case PetBagType.MEGA:
                megaId = string.Empty;
                gamePetList = GetMegaCard();
                if (gamePetList.Count == 0)
                {
                    emptyTag.enabled = true;
                }
                else
                {
                    emptyTag.enabled = false;
                }
                break;

            case PetBagType.TRAIN:
                gamePetList = GetTrainCard();
                if (gamePetList.Count == 0)
                {
                    emptyTag.enabled = true;
                }
                else
                {
                    emptyTag.enabled = false;
                }
                break;

            case PetBagType.MELT:
                gamePetList = GetMeltCard();
                if (gamePetList.Count == 0)
                {
                    emptyTag.enabled = true;
                }
                else
                {
                    emptyTag.enabled = false;
                }
                nowChooseCount.text = meltList.Keys.Count.ToString() + "/" + maxChooseCount.ToString();
                break;

            case PetBagType.MELTDOWN:
                meltDownId = string.Empty;
                gamePetList = GetMeltDownCard();
                if (gamePetList.Count == 0)
                {
                    emptyTag.enabled = true;
                }
                else
                {
                    emptyTag.enabled = false;
                }
                break;

            case PetBagType.EVOLUTION:
                gamePetList = GetEvolutionCard();
                if (gamePetList.Count == 0)
                {
                    emptyTag.text = String.Empty;
                    emptyTag.enabled = true;
                }
                else
                {
                    emptyTag.enabled = false;
                }
                break;
            case PetBagType.ADV:
                gamePetList = GetAdvCard();
                if (gamePetList.Count == 0)
                {
                    emptyTag.text = String.Empty;
                    emptyTag.enabled = true;
                }
                else
                {
                    emptyTag.enabled = false;
                }
                break;

            case PetBagType.INHERITDEPUTY:
                gamePetList = GetInheritDeputy();
                if (gamePetList.Count == 0)
                {
                    emptyTag.enabled = true;
                }
                else
                {
                    emptyTag.enabled = false;
                }
                hide.SetActive(true);
                bagChoose.Clear();
                break;

            case PetBagType.INHERITMAIN:
                gamePetList = GetInheritMain();
                if (gamePetList.Count == 0)
                {
                    emptyTag.enabled = true;
                }
                else
                {
                    emptyTag.enabled = false;
                }
                hide.SetActive(true);
                bagChoose.Clear();
                break;

            default:    //切换属性
                gamePetList = GetNatureCards(bagType, nature);
                if (gamePetList.Count == 0)
                {
                    emptyTag.enabled = true;
                }
                else
                {
                    emptyTag.enabled = false;
                }
                if (hide != null)
                    hide.SetActive(true);
                break;
        }

        //如果卡牌数不少于七，则需要跳转
        if (gamePetList.Count >= 7)
        {
            needChange = true;
        }
        else
        {
            needChange = false;
        }

        // Update then walks refIndex from 0. Entries beyond the new list length are destroyed, and
        // missing entries up to seven are queued if the list grew.
        NeedRef = true;
        refIndex = 0;
        // Example: three items built, none queued, and a new list of ten cards: i runs from 3 to 6
        // and queues four IDs, so MakeOnePet builds items 3 to 6 with matching indexes. With a
        // list of two cards nothing is queued and Update removes the third item.
        for (int i = pets.Count + ids.Count; i < 7 && i < gamePetList.Count; i++)
        {
            ids.Add(gamePetList[i].id);
        }
        // The panel's local position and clip range are set to fixed values at the same time as
        // the items are reassigned from index 0. The clip range is read, changed and written back
        // because the property returns a struct value.
        transform.localPosition = new Vector3(transform.localPosition.x, 22f, 0);
        var rng = gameObject.GetComponent<UIPanel>().clipRange;
        rng.y = -23f;
        gameObject.GetComponent<UIPanel>().clipRange = rng;
    }

    /// <summary>
    /// Builds the item for the next queued ID. Its index and baseIndex equal the current
    /// pets.Count, so with offect 100 and startPosY 0 the fourth item (index 3) lands at y = -300.
    /// It is parented under tableItem, takes the ID from the front of ids and is initialised.
    /// CheckState then makes a pet that is already chosen show its tag. Requires ids to be
    /// non-empty.
    /// </summary>
    private void MakeOnePet() {
        GameObject pet = GameObject.Instantiate(baseItem) as GameObject;
        pet.transform.parent = tableItem.gameObject.transform;
        GameUI_Ctrl_PetBag bag = pet.GetComponent<GameUI_Ctrl_PetBag>();
        bag.index = pets.Count;
        bag.baseIndex = pets.Count;
        // The first item carries a distinct name; the reassignment in Update applies the same
        // naming rule.
        if (bag.index == 0) {
            pet.name = "ECard0_Bag_Pet";
        } else {
            pet.name = "ECard" + bag.baseIndex.ToString();
        }
        pet.transform.localPosition = new Vector3(startPosX, startPosY - offect * bag.index);
        pets.Add(bag);
        bag.petId = ids[0];
        ids.RemoveAt(0);
        bag.Init();
        CheckState(pets[pets.Count-1]);
        pet.SetActive(true);
    }


    //卡牌数据发生更变
    public void ChangePet(GameCardCtrl preCard, GameCardCtrl nowCard) {
        // Swaps one card object in gamePetList by reference, keeping the list order; nothing
        // happens if preCard is not in the list. Built items are not re-initialised here and take
        // the new card only when Update or CheckPos next assigns them that index.
        int index = gamePetList.IndexOf(preCard);
        if (index == -1) {
            return;
        }
        gamePetList[index] = nowCard;
    }

    /// <summary>
    /// Does at most one unit of work per stage each frame: one reassignment or one removal while
    /// NeedRef is set, then builds one queued item. When nothing is queued, it either tells
    /// GameUI_GamePet the list is done, if tableItem is inactive, or runs CheckPos.
    /// </summary>
    void Update() {
        if (NeedRef) {
            //刷新数据

            if (pets.Count > refIndex) {
                // Example: seven items and a new list of four: indexes 0 to 3 are reassigned over
                // four frames. pets[4] is then removed three times in a row, because refIndex
                // stays at 4 while the later items shift down, until pets.Count equals 4 and
                // NeedRef ends.
                if (gamePetList.Count > refIndex) {
                    pets[refIndex].petId = gamePetList[refIndex].id;
                    if (refIndex == 0) {
                        pets[refIndex].name = "ECard0_Bag_Pet";
                    } else {
                        pets[refIndex].name = "ECard" + refIndex;
                    }
                    pets[refIndex].index = refIndex;
                    pets[refIndex].baseIndex = refIndex;
                    // Items are placed by index, which undoes any earlier moves made by CheckPos.
                    pets[refIndex].gameObject.transform.localPosition = new Vector3(startPosX, startPosY - offect * pets[refIndex].index, 0);
                    pets[refIndex].Init();
                    refIndex++;
                } else {
                    //删除池中后续的卡牌
                    var removedPet = pets[refIndex];
                    pets.Remove(removedPet);
                    Destroy(removedPet.gameObject);
                }
            } else {
                NeedRef = false;
            }
        }

        if (ids.Count != 0) {
            MakeOnePet();
            return;
        } else {
            // With the queue empty, an inactive table calls MakeOver on every such frame, and the
            // return keeps CheckPos from running while the table is hidden.
            if (!tableItem.gameObject.activeSelf) {
                if (GameUI_GamePet.Ins != null) {
                    GameUI_GamePet.Ins.MakeOver();
                }
                return;
            } else {
                if (needChange && ids.Count == 0) {
                    CheckPos();
                }
            }
        }
    }

    /// <summary>
    /// Adds the vertical world-space offsets of the top and bottom items from triggerObj; the sum
    /// is near zero while the seven items straddle it evenly. Below -150 the bottom item jumps to
    /// the top and takes the index seven lower; above 150 the top item jumps to the bottom and
    /// takes the index seven higher. Example: items showing indexes 5 to 11 with a sum of -160:
    /// pets[6], at index 11, moves to the top as index 4. Reads pets[6], and Update calls it only
    /// when the list has seven or more cards and nothing is queued.
    /// </summary>
    public void CheckPos() {
        GameObject topPet = pets[0].gameObject;
        GameObject buttomPet = pets[7 -1].gameObject;
        float topPos = topPet.transform.position.y - triggerObj.transform.position.y;
        float buttomPos = buttomPet.transform.position.y - triggerObj.transform.position.y;
        float distence = topPos + buttomPos;
        if (distence < -150f) {
            if (!Topest()) {
                //头部卡牌数据未到顶 且 位置偏离过大时 将底部的卡牌移到头部
                pets[7-1].gameObject.transform.localPosition += new Vector3(0, offect * 7, 0);
                var _index = 7 - 1;
                //数据重排，将底部的卡牌数据放到头部
                var pet = pets[_index];
                pets.RemoveAt(_index);
                pets.Insert(0, pet);
                pet.index -= 7;
                // With the seven indexes consecutive, index - 7 equals the old top index minus
                // one, which Topest has already shown is at least zero.
                pet.petId = gamePetList[pet.index].id;
                pet.Init();
                CheckState(pet);
            }
        } else if (distence > 150f) {
            if (!Butest()) {
                // Mirror of the case above: the top item drops to one spacing below the old
                // bottom, and index + 7 becomes the old bottom index plus one, which is in range
                // because Butest found that the bottom item was not showing the last card.
                pets[0].gameObject.transform.localPosition -= new Vector3(0, offect * 7, 0);
                var _index = 0;
                var pet = pets[_index];
                pets.RemoveAt(_index);
                pets.Add(pet);
                pet.index += 7;
                //重排数据，刷新
                pet.petId = gamePetList[pet.index].id;
                pet.Init();
                CheckState(pet);
            }
        }
    }

  //切换刷新的时候 需要根据设置好的data 刷新显示
     public void CheckState(GameUI_Ctrl_PetBag ctrl) {
        // Tags or untags ctrl by comparing its petId with the stored choice for the mode: a
        // dictionary key check for the multi-choice modes and string equality otherwise.
        // UPDATEMAIN and any unlisted mode leave the tag unchanged.
        switch (bagType) {
            case PetBagType.PETBAG:
                if (bagChoose.ContainsKey(ctrl.petId)) {
                    ctrl.AddChooseTag();
                } else {
                    ctrl.CancelChooseTag();
                }
                break;

            case PetBagType.TEAM:
                if (teamId.Equals(ctrl.petId)) {
                    ctrl.AddChooseTag();
                } else {
                    ctrl.CancelChooseTag();
                }
                break;

            case PetBagType.STONE:
                if (teamId.Equals(ctrl.petId)) {
                    ctrl.AddChooseTag();
                } else {
                    ctrl.CancelChooseTag();
                }
                break;

            case PetBagType.MEGA:
                if (megaId.Equals(ctrl.petId)) {
                    ctrl.AddChooseTag();
                } else {
                    ctrl.CancelChooseTag();
                }
                break;

            case PetBagType.EVOLUTION:
                if (evolutionId.Equals(ctrl.petId)) {
                    ctrl.AddChooseTag();
                } else {
                    ctrl.CancelChooseTag();
                }
                break;

            case PetBagType.ADV:
                if (advId.Equals(ctrl.petId)) {
                    ctrl.AddChooseTag();
                } else {
                    ctrl.CancelChooseTag();
                }
                break;

            case PetBagType.TRAIN:
                if (trainId.Equals(ctrl.petId)) {
                    ctrl.AddChooseTag();
                } else {
                    ctrl.CancelChooseTag();
                }
                break;

            case PetBagType.MELTDOWN:
                if (meltDownId.Equals(ctrl.petId)) {
                    ctrl.AddChooseTag();
                } else {
                    ctrl.CancelChooseTag();
                }
                break;

            case PetBagType.UPDATEMAIN:
                break;

            case PetBagType.UPDATEOTHER:
                if (upgradeList.ContainsKey(ctrl.petId)) {
                    ctrl.AddChooseTag();
                } else {
                    ctrl.CancelChooseTag();
                }
                break;

            case PetBagType.MELT:
                if (meltList.ContainsKey(ctrl.petId)) {
                    ctrl.AddChooseTag();
                } else {
                    ctrl.CancelChooseTag();
                }
                break;

            case PetBagType.Educate:
                // Educate works differently: it does nothing until a choice has a stored item,
                // takes ctrl as that stored item when its petId matches, and otherwise clears the
                // tag on the stored item rather than on ctrl.
                if (nowChooseEducateCtrl == null) {
                    return;
                }
                if (educatePetId.Equals(ctrl.petId)) {
                    nowChooseEducateCtrl = ctrl;
                    nowChooseEducateCtrl.AddChooseTag();
                } else {
                    nowChooseEducateCtrl.CancelChooseTag();
                }
                break;

            case PetBagType.INHERITDEPUTY:
                if (InheritDeputyId.Equals(ctrl.petId))
                {
                    ctrl.AddChooseTag();
                }
                else {
                    ctrl.CancelChooseTag();
                }
                
                break;
            case PetBagType.INHERITMAIN:
                if (InheritMainId.Equals(ctrl.petId))
                {
                    ctrl.AddChooseTag();
                }
                else
                {
                    ctrl.CancelChooseTag();
                }
                    break;
        }
    }

    /// <summary>
    /// True when the top item shows the first card, so CheckPos does not move an item above it.
    /// </summary>
    public bool Topest() {
        if (pets[0].index == 0) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True when pets[6] shows the last card of gamePetList. With exactly seven cards, both this
    /// and Topest hold from the start, so CheckPos never moves an item.
    /// </summary>
    public bool Butest() {
        if (pets[7 - 1].index == gamePetList.Count - 1) {
            return true;
        }
        return false;
    }

    public void Over() {
    }

    /// <summary>
    /// Applies a tap on an item according to bagType. Single-choice modes untag the stored item,
    /// store and tag the tapped one, record its petId and hide the hide object. Multi-choice modes
    /// toggle the ID in their dictionary and show hide again only when the dictionary is empty.
    /// </summary>
    public void ClickCtrl(GameObject obj) {
        string petId = obj.GetComponent<GameUI_Ctrl_PetBag>().petId;

        switch (bagType) {
        case PetBagType.TEAM:
            if (nowChooseTeamCtrl != null) {
                        nowChooseTeamCtrl.CancelChooseTag();
                    }
            nowChooseTeamCtrl = obj.GetComponent<GameUI_Ctrl_PetBag>();
            nowChooseTeamCtrl.AddChooseTag();
            hide.SetActive(false);
            teamId = nowChooseTeamCtrl.petId;
            break;

        case PetBagType.STONE:
            if (nowChooseTeamCtrl != null) {
                        nowChooseTeamCtrl.CancelChooseTag();
                    }
            nowChooseTeamCtrl = obj.GetComponent<GameUI_Ctrl_PetBag>();
            nowChooseTeamCtrl.AddChooseTag();
            hide.SetActive(false);
            teamId = nowChooseTeamCtrl.petId;
            break;

        case PetBagType.MEGA:
            if (nowChooseMegaCtrl != null)
            {
                nowChooseMegaCtrl.CancelChooseTag();
            }
            nowChooseMegaCtrl = obj.GetComponent<GameUI_Ctrl_PetBag>();
            nowChooseMegaCtrl.AddChooseTag();
            hide.SetActive(false);
            megaId = nowChooseMegaCtrl.petId;
            break;

        case PetBagType.EVOLUTION:
            // Shares the stored-item field with TEAM and STONE but records the choice in
            // evolutionId.
            if (nowChooseTeamCtrl != null) {
                nowChooseTeamCtrl.CancelChooseTag();
            }
            nowChooseTeamCtrl = obj.GetComponent<GameUI_Ctrl_PetBag>();
            nowChooseTeamCtrl.AddChooseTag();
            hide.SetActive(false);
            evolutionId = nowChooseTeamCtrl.petId;
            break;

        case PetBagType.ADV:
            if (nowChooseAdvCtrl != null)
            {
                nowChooseAdvCtrl.CancelChooseTag();
            }
            nowChooseAdvCtrl = obj.GetComponent<GameUI_Ctrl_PetBag>();
            nowChooseAdvCtrl.AddChooseTag();
            hide.SetActive(false);
            advId = nowChooseAdvCtrl.petId;
            break;

        case PetBagType.MELTDOWN:
            if (nowChooseMeltDownCtrl != null) {
                nowChooseMeltDownCtrl.CancelChooseTag();
            }
            nowChooseMeltDownCtrl = obj.GetComponent<GameUI_Ctrl_PetBag>();
            nowChooseMeltDownCtrl.AddChooseTag();
            hide.SetActive(false);
            meltDownId = nowChooseMeltDownCtrl.petId;
            break;

        case PetBagType.PETBAG:
            var ctrl = obj.GetComponent<GameUI_Ctrl_PetBag>();
            if (!bagChoose.ContainsKey(ctrl.petId)) {
                ctrl.AddChooseTag();
                bagChoose.Add(ctrl.petId, null);
            } else {
                ctrl.CancelChooseTag();
                bagChoose.Remove(ctrl.petId);
            }
            if (bagChoose.Keys.Count != 0) {
                hide.SetActive(false);
            } else {
                hide.SetActive(true);
            }
            break;

        // UPDATEMAIN only moves the tag; it records no ID and leaves hide as it was.
        case PetBagType.UPDATEMAIN:
            if (nowChooseUpdateMainCtrl != null) {
                nowChooseUpdateMainCtrl.CancelChooseTag();
            }
            nowChooseUpdateMainCtrl = obj.GetComponent<GameUI_Ctrl_PetBag>();
            nowChooseUpdateMainCtrl.AddChooseTag();
            break;

        case PetBagType.Educate:
            if (nowChooseEducateCtrl != null) {
                nowChooseEducateCtrl.CancelChooseTag();
            }
            nowChooseEducateCtrl = obj.GetComponent<GameUI_Ctrl_PetBag>();
            nowChooseEducateCtrl.AddChooseTag();
            educatePetId = nowChooseEducateCtrl.petId;
            hide.SetActive(false);
            break;

        case PetBagType.MELT:
            var meltCtrl = obj.GetComponent<GameUI_Ctrl_PetBag>();
            if (!meltList.ContainsKey(meltCtrl.petId)) {
                // Example: with maxChooseCount 5 and five IDs chosen, tapping a sixth item shows a
                // confirm message instead of adding it; tapping an item that is already chosen
                // removes it regardless of the count.
                if (meltList.Keys.Count >= maxChooseCount) {
                    GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_137));
                    GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
                } else {
                    meltCtrl.AddChooseTag();
                    meltList.Add(meltCtrl.petId, null);
                }
            } else {
                meltCtrl.CancelChooseTag();
                meltList.Remove(meltCtrl.petId);
            }
            if (meltList.Keys.Count != 0) {
                hide.SetActive(false);
            } else {
                hide.SetActive(true);
            }
            nowChooseCount.text = meltList.Keys.Count.ToString() + "/" + maxChooseCount.ToString();
            break;

        case PetBagType.UPDATEOTHER:
            var upgradeCtrl = obj.GetComponent<GameUI_Ctrl_PetBag>();
            if (!upgradeList.ContainsKey(upgradeCtrl.petId)) {
                // Same rule as MELT, but with the fixed cap of eight that Init and Ref show as
                // n/8.
                if (upgradeList.Keys.Count >= 8) {
                    GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_137));
                    GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
                } else {
                    upgradeCtrl.AddChooseTag();
                    upgradeList.Add(upgradeCtrl.petId, null);
                }
            } else {
                upgradeCtrl.CancelChooseTag();
                upgradeList.Remove(upgradeCtrl.petId);
            }
            if (upgradeList.Keys.Count != 0) {
                hide.SetActive(false);
            } else {
                hide.SetActive(true);
            }
            nowChooseCount.text = upgradeList.Keys.Count.ToString() + "/8";
            break;

        case PetBagType.TRAIN:
            if (nowChooseTrainCtrl != null) {
                nowChooseTrainCtrl.CancelChooseTag();
            }
            nowChooseTrainCtrl = obj.GetComponent<GameUI_Ctrl_PetBag>();
            nowChooseTrainCtrl.AddChooseTag();
            trainId = nowChooseTrainCtrl.petId;
            hide.SetActive(false);
            break;

            case PetBagType.INHERITDEPUTY:
                if (nowChooseInheritDeputyCtrl != null)
                {
                    nowChooseInheritDeputyCtrl.CancelChooseTag();
                }
                nowChooseInheritDeputyCtrl = obj.GetComponent<GameUI_Ctrl_PetBag>();
                nowChooseInheritDeputyCtrl.AddChooseTag();
                InheritDeputyId = nowChooseInheritDeputyCtrl.petId;
                hide.SetActive(false);
                break;

            case PetBagType.INHERITMAIN:
                if (nowChooseInheritMainCtrl != null)
                {
                    nowChooseInheritMainCtrl.CancelChooseTag();
                }
                nowChooseInheritMainCtrl = obj.GetComponent<GameUI_Ctrl_PetBag>();
                nowChooseInheritMainCtrl.AddChooseTag();
                InheritMainId = nowChooseInheritMainCtrl.petId;
                hide.SetActive(false);
                break;
            default:
            break;
        }
    }
    /// <summary>
    /// PETBAG and TRAIN both sort the eCardNature.None entry of allCardDic with the same call.
    /// </summary>
    public List<GameCardCtrl> GetBagCard() {
        return GameCards.Instance.SortCardByQualityAndLevelDown(GameCards.Instance.allCardDic[eCardNature.None]);
    }

    /// <summary>
    /// The UPDATEOTHER and Educate lists are both fetched with removeList passed in.
    /// </summary>
    public List<GameCardCtrl> GetUpgradeCards() {
        List<GameCardCtrl> upgradeCards = GameCards.Instance.GetUpgradeCard(removeList);
        return upgradeCards;
    }

    public List<GameCardCtrl> GetEducateCards() {
        return GameCards.Instance.SortEducateCards(removeList);
    }

    /// <summary>
    /// Used for both TEAM and STONE.
    /// </summary>
    public List<GameCardCtrl> GetTeamCards() {
        return GameCards.Instance.SortTeamCard(GameCards.Instance.allCardDic[eCardNature.None]);
    }

    public List<GameCardCtrl> GetTrainCard() {
        return GameCards.Instance.SortCardByQualityAndLevelDown(GameCards.Instance.allCardDic[eCardNature.None]);
    }

    public List<GameCardCtrl> GetMegaCard() {
        return GameCards.Instance.GetMegaCard(GameCards.Instance.allCardDic[eCardNature.None]);
    }

    public List<GameCardCtrl> GetMeltCard() {
        return GameCards.Instance.AutoGetMeltCard();
    }

    public List<GameCardCtrl> GetMeltDownCard() {
        return GameCards.Instance.GetMeltDownCard();
    }

    public List<GameCardCtrl> GetEvolutionCard() {
        return GameCards.Instance.GetEvolutionCard();
    }

    public List<GameCardCtrl> GetAdvCard() {
        return GameCards.Instance.GetAdvCard();
    }

    public List<GameCardCtrl> GetInheritDeputy() {
        return GameCards.Instance.SortInheritDeputyCard();
    }

    public List<GameCardCtrl> GetInheritMain() {
        return GameCards.Instance.SortInheritMainCard();
    }

    /// <summary>
    /// Copies the cards under nature in allCardDic, in order, leaving out any card in the removal
    /// list for type; a null list keeps every card. Example: five cards of that nature, two of them
    /// in team slots, under TEAM gives back the other three.
    /// </summary>
    public List<GameCardCtrl> GetNatureCards(PetBagType type, eCardNature nature) {
        List<GameCardCtrl> resultCards = new List<GameCardCtrl>();
        List<GameCardCtrl> allCards = GameCards.Instance.allCardDic[nature];
        List<GameCardCtrl> needToRemove = GetNeedToRemoveNatureCards(type, nature);

        foreach (var ctrl in allCards) {
            if (needToRemove == null) {
                    resultCards.Add(ctrl);
            } else {
                    if (!needToRemove.Contains(ctrl)) {
                    resultCards.Add(ctrl);
                    }
            }
        }
        return resultCards;
    }

    /// <summary>
    /// Builds the cards to leave out for each mode. Educate drops cards already at their data's max
    /// level and any card held by a GameEducate entry, adding each only once. UPDATEOTHER, SELL and
    /// TEAM drop cards placed in team slots whose nature matches. TRAIN returns null, so nothing is
    /// filtered, and any other mode returns an empty list.
    /// </summary>
    public List<GameCardCtrl> GetNeedToRemoveNatureCards(PetBagType type, eCardNature nature) {
        List<GameCardCtrl> needToRemoveNatureCards = new List<GameCardCtrl>();
        switch (type) {
        case PetBagType.Educate:
            foreach (var ctrl in GameCards.Instance.allCardDic[nature]) {
                if (ctrl.level == ctrl.data.maxLevel) {
                    needToRemoveNatureCards.Add(ctrl);
                }
            }
            foreach (var item in GameEducate.Instance.ctrls) {
                if (item != null) {
                    if (item.card != null) {
                        if (!needToRemoveNatureCards.Contains(item.card)) {
                            needToRemoveNatureCards.Add(item.card);
                        }
                    }
                }
            }
            break;

        case PetBagType.TRAIN:
            return null;

        case PetBagType.UPDATEMAIN:
            break;

        case PetBagType.UPDATEOTHER:
            foreach (var ctrl in GameTeam.Instance.teams) {
                if (ctrl.card != null) {
                    // With nature None, every team card is left out whatever its own nature.
                    if (ctrl.card.nature == nature || nature == eCardNature.None) {
                        needToRemoveNatureCards.Add(ctrl.card);
                    }
                }
            }
            break;

        case PetBagType.SELL:
            foreach (var ctrl in GameTeam.Instance.teams) {
                if (ctrl.card != null) {
                    if (ctrl.card.nature == nature || nature == eCardNature.None) {
                        needToRemoveNatureCards.Add(ctrl.card);
                    }
                }
            }
            break;

        case PetBagType.TEAM:
            foreach (var ctrl in GameTeam.Instance.teams) {
                if (ctrl.card != null) {
                    if (ctrl.card.nature == nature || nature == eCardNature.None) {
                        needToRemoveNatureCards.Add(ctrl.card);
                    }
                }
            }
            break;
        }
        return needToRemoveNatureCards;
    }

    /// <summary>
    /// Only shows the tag on the top item; it stores no ID or item, so CheckState may later remove
    /// the tag. Requires at least one built item.
    /// </summary>
    public void ChooseFirst() {
        pets[0].AddChooseTag();
    }
}
