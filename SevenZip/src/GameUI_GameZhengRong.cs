/*
 * Runs a team screen that edits one team slot at a time. The pet manager resolves the selected
 * slot's main pet, and the equipment and skill managers are then pointed at that pet's team index
 * and card id. Clicks open secondary windows (equipment, skill, pet, upgrade, stage, evolution,
 * team change), hide this screen and subscribe handlers to that window's events. Most handlers
 * detach themselves, show the screen again and re-run the managers' Init so the panels pick up
 * changed data. The selection lives in teamIndex and listIndex, which are copied into petManager
 * before each refresh.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUI_GameZhengRong : GameUI
{

    /// <summary>
    /// Position of the selected slot in the pet manager's list. This order differs from team index
    /// order; ChooseIndexPet holds the mapping.
    /// </summary>
    public int listIndex = 0;

    /// <summary>
    /// Throughout this class, each manager's selection fields (teamIndex, listIndex or cardId) are
    /// assigned before its Init is called.
    /// </summary>
    public GameUI_Ctrl_TeamEquipmentManager equipmentManager;
    public GameUI_Ctrl_TeamSkillManager skillManager;
    public GameUI_Ctrl_TeamPetManager petManager;

    /// <summary>
    /// Found through GameUI_Ctrl_PlayerInfo.Ins in Awake. It stays hidden while this screen is up
    /// and is shown only while the pet detail, pet sub-windows or skill reset window are open.
    /// </summary>
    public GameObject playerInfo;
    public TweenPosition upEff;
    public GameObject upObj;
    public GameUI_TeamChange teamChange;

    /// <summary>
    /// Slot index of the skill last opened in detail from ClickSkill.
    /// </summary>
    public int skillIndex = 0;

    /// <summary>
    /// Set in Awake and cleared in Close.
    /// </summary>
    public static GameUI_GameZhengRong Ins;

    public delegate void CheckPetCallBack(string id);
    public event CheckPetCallBack checkPetCallBack;

    public List<GameObject> petModels;

    /// <summary>
    /// 小显示方式队伍生成
    /// </summary>
    public TeamPetMaker[] petMakers;

    private int indexForTeamPetMaker;

    /// <summary>
    /// Team slot being edited. Init forces it to 4, and the click handlers replace it with the slot
    /// the player picks.
    /// </summary>
    public int teamIndex = 1;

    private void Awake()
    {
        // Assigned before Init so Ins already refers to this screen while the managers initialise.
        Ins = this;

        Init();

        InitCallBack();

        // The player info panel is hidden for as long as this screen is open, and Close
        // reactivates it.
        playerInfo = GameUI_Ctrl_PlayerInfo.Ins.gameObject;
        playerInfo.SetActive(false);
        // Keeps upObj's x, takes the player object's y, and places it at z -500.
        upObj.transform.position = new Vector3(upObj.transform.position.x, GameUI_Ctrl_PlayerInfo.Ins.playerObj.gameObject.transform.position.y, -500);
    }

    void Start()
    {
        PlayerUIAnimation();
    }

    /// <summary>
    /// Empties the three managers and drops held references. Each petModels entry is nulled before
    /// the list is cleared.
    /// </summary>
    void Clear()
    {
        equipmentManager.Clear();
        skillManager.Clear();
        petManager.Clear();

        upEff = null;

        for (int i = 0; i < petModels.Count; i++)
        {
            petModels[i] = null;
        }

        petModels.Clear();
    }

    /// <summary>
    /// Ignores the requested type and always runs the full Close.
    /// </summary>
    public override void CloseUI(GameUIType type)
    {
        Close();
    }

    public override void HideUI()
    {
        // Hides and reveals only the first child, so the root object and this script stay active
        // and its event handlers still run while another window covers the screen.
        gameObject.transform.GetChild(0).gameObject.SetActive(false);
    }

    public override void AppearUI()
    {
        gameObject.transform.GetChild(0).gameObject.SetActive(true);
    }

    public void SetLeader()
    {
        if (petManager.mainPet.card != null)
        {
            // The key is player name + player id + "TeamLeader"; for example, name "ab" and id
            // "12" give "ab12TeamLeader". The stored value is the main pet's team index. Nothing
            // is saved and no message is shown when the slot has no card.
            PlayerPrefs.SetInt(GamePlayer.Instance.data.playerName + GamePlayer.Instance.data.playerId + "TeamLeader", petManager.mainPet.card.teamIndex);
            PlayerPrefs.Save();

            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, "Set captain Successfully");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
        }
    }

    public void Close()
    {
       
        // Slot 4 is the slot Init selects by default. If it holds a card, that card id is passed
        // to ZhengRongSelectPet before teardown.
        if (GameTeam.Instance.teams[4].card != null)
        {
            GameUI_CallBack.Instance.ZhengRongSelectPet(GameTeam.Instance.teams[4].card.id);
        }

        playerInfo.SetActive(true);
        playerInfo.GetComponent<GameUI_Ctrl_PlayerInfo>().CheckFight();

        Ins = null;
        // The three shared HxIO lists are each nulled entry by entry and then emptied.
        for (int i = 0; i < HxIO.Ins.ICON.Count; i++)
        {
            HxIO.Ins.ICON[i] = null;
        }

        HxIO.Ins.ICON.Clear();

        for (int i = 0; i < HxIO.Ins.PrefabGo.Count; i++)
        {
            HxIO.Ins.PrefabGo[i] = null;
        }

        HxIO.Ins.PrefabGo.Clear();

        for (int i = 0; i < HxIO.Ins.PrefabPet.Count; i++)
        {
            HxIO.Ins.PrefabPet[i] = null;
        }

        HxIO.Ins.PrefabPet.Clear();
        // Clear and Destroy come last, after every field the earlier steps read.
        Clear();
        Destroy(gameObject);
    }

    public override void InitCallBack()
    {
        base.InitCallBack();
        // These three subscriptions mirror the removals in UnitCallBack. They refresh the panels
        // after a team is set, equipment is auto-installed or a skill is unlocked.
        GameTeam.Instance.gameSetTeamOKCallBack += SetTeamCardCallBack;
        GameTeam.Instance.gameAutoInstallEquipmentOKCallBack += AutoInstallEquipmentCallBack;
        GameCards.Instance.gameUnLockSkillOKCallBack += UnlockSkillCallBack;
    }

    public override void UnitCallBack()
    {
        base.UnitCallBack();
        GameTeam.Instance.gameSetTeamOKCallBack -= SetTeamCardCallBack;
        GameTeam.Instance.gameAutoInstallEquipmentOKCallBack -= AutoInstallEquipmentCallBack;
        GameCards.Instance.gameUnLockSkillOKCallBack -= UnlockSkillCallBack;
    }

    public override void Init()
    {
        //设置当前team
        teamIndex = 4;

        listIndex = 0;
        petManager.listIndex = listIndex;
        petManager.teamIndex = 4;
        // petManager.Init must run first, because mainPet.card is read right after to pick the
        // equipment team index and skill card id. With no card, equipment falls back to slot 4 and
        // skills get an empty id.
        petManager.Init();
        if (petManager.mainPet.card != null)
        {
            equipmentManager.teamIndex = petManager.mainPet.card.teamIndex;
            skillManager.cardId = petManager.mainPet.card.id;
        }
        else
        {
            equipmentManager.teamIndex = 4;
            skillManager.cardId = string.Empty;
        }
        equipmentManager.Init();
        
        skillManager.Init();
    }

    public void ClickEquipment(GameObject obj)
    {
        // Clicks are ignored while the selected slot has no card.
        if (GameTeam.Instance.teams[teamIndex].card == null)
        {
            return;
        }

        GameUI_Ctrl_TeamEquip equipCtrl = obj.GetComponent<GameUI_Ctrl_TeamEquip>();
        // An empty equipId opens the chooser filtered to this slot's position. Otherwise the
        // detail window opens with changing allowed.
        if (equipCtrl.equipId.Equals(string.Empty))
        {
            OpenChooseEquipment((EquipmentPositionType)equipCtrl.position);
        }
        else
        {
            OpenEquipmentDetail(equipCtrl.equipId, true);
        }
    }

    private void OpenChooseEquipment(EquipmentPositionType type)
    {
        // The static equipment type is set before the window is instantiated.
        GameUI_Con_Choose_Equipment.equipType = type;
        GameUI_Con_Choose_Equipment.Ins.InstanceUIObj();

        // Both the choose path and the cancel path remove these two handlers, so whichever happens
        // leaves none attached.
        GameUI_GamePetChoose_Equipment.instance.chooseEquipCallBack += ChooseEquipOverCallBack;
        GameUI_GamePetChoose_Equipment.instance.closeEquipmentCallBack += ChooseEquipCancelCallBack;

        HideUI();
    }

    private void ChooseEquipOverCallBack(string id)
    {
        GameUI_GamePetChoose_Equipment.instance.chooseEquipCallBack -= ChooseEquipOverCallBack;
        GameUI_GamePetChoose_Equipment.instance.closeEquipmentCallBack -= ChooseEquipCancelCallBack;

        AppearUI();
        // Equips onto the main pet's card team index rather than teamIndex. The panel refresh
        // waits for gameEquipSomeThingOKCallBack, and InstallEquipmentOKCallBack detaches itself
        // when it fires.
        GameTeam.Instance.GameEquipSomeThing(petManager.mainPet.card.teamIndex, id);
        GameTeam.Instance.gameEquipSomeThingOKCallBack += InstallEquipmentOKCallBack;
    }

    private void ChooseEquipCancelCallBack()
    {
        GameUI_GamePetChoose_Equipment.instance.chooseEquipCallBack -= ChooseEquipOverCallBack;
        GameUI_GamePetChoose_Equipment.instance.closeEquipmentCallBack -= ChooseEquipCancelCallBack;

        AppearUI();
    }

    private void InstallEquipmentOKCallBack()
    {
        GameTeam.Instance.gameEquipSomeThingOKCallBack -= InstallEquipmentOKCallBack;
        equipmentManager.Init();
        petManager.Init();
    }

    public void UpdateEquipment()
    {
        equipmentManager.Init();
        petManager.Init();
    }

    public void UpdateSkill()
    {
        skillManager.Init();
    }

    private void OpenEquipmentDetail(string equipmetId, bool canChange)
    {
        // Three static settings are set before the window is instantiated; upgrading is always
        // offered.
        GameUI_Con_Detail_Equipment.equipmentId = equipmetId;
        GameUI_Con_Detail_Equipment.needShowChange = canChange;
        GameUI_Con_Detail_Equipment.needShowUpgrade = true;
        GameUI_Con_Detail_Equipment.Ins.InstanceUIObj();

        // Close, go-to-chooser and upgrade-over each remove all four handlers. Go-to-upgrade only
        // hides the screen and leaves them attached, so upgrade-over can later show the screen and
        // refresh.
        GameUI_Detail_Equipment.Ins.closeEquipDetailCallBack += CloseEquipDetailCallBack;
        GameUI_Detail_Equipment.Ins.detailToEquipChooseCallBack += DetailToChooseEquipCallBack;
        GameUI_Detail_Equipment.Ins.equipUpgradeOverCallBack += UpgradeEquipOverCallBack;
        GameUI_Detail_Equipment.Ins.detailToEquipUpgradeCallBack += DetailToUpgradeEquipCallBack;
    }

    private void CloseEquipDetailCallBack()
    {
        AppearUI();

        GameUI_Detail_Equipment.Ins.closeEquipDetailCallBack -= CloseEquipDetailCallBack;
        GameUI_Detail_Equipment.Ins.detailToEquipChooseCallBack -= DetailToChooseEquipCallBack;
        GameUI_Detail_Equipment.Ins.equipUpgradeOverCallBack -= UpgradeEquipOverCallBack;
        GameUI_Detail_Equipment.Ins.detailToEquipUpgradeCallBack -= DetailToUpgradeEquipCallBack;
    }

    private void DetailToChooseEquipCallBack(string id)
    {
        GameUI_Detail_Equipment.Ins.closeEquipDetailCallBack -= CloseEquipDetailCallBack;
        GameUI_Detail_Equipment.Ins.detailToEquipChooseCallBack -= DetailToChooseEquipCallBack;
        GameUI_Detail_Equipment.Ins.equipUpgradeOverCallBack -= UpgradeEquipOverCallBack;
        GameUI_Detail_Equipment.Ins.detailToEquipUpgradeCallBack -= DetailToUpgradeEquipCallBack;

        // Moving from the detail window to the chooser looks up the equipment's slot position by
        // id in GameEquipment.Instance.dic.
        OpenChooseEquipment(GameEquipment.Instance.dic[id].position);
    }

    private void DetailToUpgradeEquipCallBack()
    {
        HideUI();
    }

    private void UpgradeEquipOverCallBack()
    {
        AppearUI();

        GameUI_Detail_Equipment.Ins.closeEquipDetailCallBack -= CloseEquipDetailCallBack;
        GameUI_Detail_Equipment.Ins.detailToEquipChooseCallBack -= DetailToChooseEquipCallBack;
        GameUI_Detail_Equipment.Ins.equipUpgradeOverCallBack -= UpgradeEquipOverCallBack;
        GameUI_Detail_Equipment.Ins.detailToEquipUpgradeCallBack -= DetailToUpgradeEquipCallBack;

        equipmentManager.Init();
        petManager.Init();
    }

    public void ClickSkill(GameObject obj)
    {
        if (GameTeam.Instance.teams[teamIndex].card == null)
        {
            return;
        }

        GameUI_Ctrl_TeamSkill skillCtrl = obj.GetComponent<GameUI_Ctrl_TeamSkill>();

        // An enabled unlock button sends an unlock request for this card and slot. The result
        // arrives through UnlockSkillCallBack, which InitCallBack subscribed.
        if (skillCtrl.unlockBtn.enabled)
        {
            GameCards.Instance.UnLockSkill(GameTeam.Instance.teams[teamIndex].card.id, skillCtrl.index);
        }
        else
        {
            OpenSkillDetail(skillCtrl.cardId, skillCtrl.index, true, true);
            // Remembered only on the detail path, not on unlock.
            skillIndex = skillCtrl.index;
        }
    }

    private void UnlockSkillCallBack(int index)
    {
        // The skill panel is re-initialised first, then the unlock effect plays on skills[index].
        // The pet panel then refreshes and a confirmation message shows.
        skillManager.Init();
        skillManager.skills[index].UnlockEff();
        petManager.Init();

        GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10126));
        GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
    }

    public void ClickSelfSkill()
    {
        if (petManager.mainPet.card != null)
        {
            // Opens the card's own skill through the GameSkillCtrl overload, with changing
            // disabled.
            OpenSkillDetail(petManager.mainPet.card.skill, false,false);
        }
    }

    private void OpenSkillDetail(string cardId, int index, bool canChange, bool canUpgrade)
    {
        // An empty card id returns before any dictionary lookup, so nothing opens.
        if (cardId.Equals(string.Empty))
            return;

        GameSkillCtrl skillCtrl = null;

        // Index -1 selects the card's single skill field; any other value indexes skills, so index
        // 2 gives the third slot.
        if (index == -1)
        {
            skillCtrl = GameCards.Instance.dic[cardId].skill;
        }
        else
        {
            skillCtrl = GameCards.Instance.dic[cardId].skills[index];
        }

        GameUI_Con_Detail_Skill.skill = skillCtrl;
        GameUI_Con_Detail_Skill.needShowChange = canChange;
        GameUI_Con_Detail_Skill.Ins.InstanceUIObj();

        // The close handler removes only itself. The reset handler is removed when the reset
        // window opens.
        GameUI_Detail_Skill.ins.closeSkillDetailCallBack += CloseSkillDetailCallBack;
        GameUI_Detail_Skill.ins.openResetSkillCallBack += OpenSkillResetMainCallBack;
    }

    private void OpenSkillDetail(GameSkillCtrl skill, bool canChange, bool canUpgrade)
    {
        GameUI_Con_Detail_Skill.skill = skill;
        GameUI_Con_Detail_Skill.needShowChange = canChange;
        GameUI_Con_Detail_Skill.Ins.InstanceUIObj();

        GameUI_Detail_Skill.ins.closeSkillDetailCallBack += CloseSkillDetailCallBack;
        GameUI_Detail_Skill.ins.openResetSkillCallBack += OpenSkillResetMainCallBack;
    }

    private void CloseSkillDetailCallBack()
    {
        AppearUI();

        GameUI_Detail_Skill.ins.closeSkillDetailCallBack -= CloseSkillDetailCallBack;
    }

    public void ClickChangePet()
    {
        // An occupied slot opens pet detail with changing disabled. An empty slot opens the
        // chooser only if the team is open at the player's level; otherwise the LANG_220 message
        // shows.
        if (petManager.mainPet.card != null)
        {
            OpenPetDetail(petManager.mainPet.card.id, false);
        }
        else
        {
            if (ClientBaseConfig.Instance.data.BeTeamOpen(teamIndex, GamePlayer.Instance.data.playerLevel))
            {
                OpenChoosePet();
            }
            else
            {
                GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_220));
                GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            }
        }
    }

    public void OpenChoosePet()
    {
        // The chooser opens in team mode with its static removeList emptied first.
        GameUI_Con_Choose_Pet.bagType = PetBagType.TEAM;
        GameUI_Con_Choose_Pet.removeList.Clear();
        GameUI_Con_Choose_Pet.Ins.InstanceUIObj();

        GameUI_GamePetChoose.instance.choosePetOverCallBack += ChoosePetOverCallBack;
        GameUI_GamePetChoose.instance.choosePetCancelCallBack += ChoosePetCancelCallBack;

        HideUI();
    }

    private void ChoosePetCancelCallBack()
    {
        GameUI_GamePetChoose.instance.choosePetOverCallBack -= ChoosePetOverCallBack;
        GameUI_GamePetChoose.instance.choosePetCancelCallBack -= ChoosePetCancelCallBack;

        AppearUI();
    }

    /// <summary>
    /// 强制队伍加入时调用主页面加入回调...
    /// </summary>
    private void SetTeamCardCallBack(int teamIndex, string petId)
    {
        // Raised by GameTeam's set-team event, including after ChoosePetOverCallBack's SetTeam. It
        // loads the pet panel on petId and points skills at that card. The parameter teamIndex
        // shadows the field and is not read.
        petManager.Init(petId);
        skillManager.cardId = GameCards.Instance.dic[petId].id;
        skillManager.Init();
    }

    private void OpenPetDetail(string petId, bool canChange)
    {
        GameUI_Con_Detail_Pet.petId = petId;
        GameUI_Con_Detail_Pet.needShowChange = canChange;
        GameUI_Con_Detail_Pet.wasTeam = true;
        GameUI_Con_Detail_Pet.Ins.InstanceUIObj();

        GameUI_Detail_Pet.Ins.closePetDetailCallBack += ClosePetDetailCallBack;
        GameUI_Detail_Pet.Ins.openUpgradeCallBack += OpenPetUpgradeCallBack;
        GameUI_Detail_Pet.Ins.openPotentialCallBack += OpenPetPotentialCallBack;
        GameUI_Detail_Pet.Ins.openAdvanceCallBack += OpenPetAdvanceCallBack;
        GameUI_Detail_Pet.Ins.openEvolutionCallBack += OpenPetEvolutionCallBack;
        GameUI_Detail_Pet.Ins.openCompanionCallBack += OpenPetCompanionCallBack;

        // Player info is shown while pet detail is up, and ClosePetDetailCallBack hides it again.
        HideUI();
        playerInfo.SetActive(true);
    }

    private void ClosePetDetailCallBack()
    {
        AppearUI();

        GameUI_Detail_Pet.Ins.closePetDetailCallBack -= ClosePetDetailCallBack;
        GameUI_Detail_Pet.Ins.openUpgradeCallBack -= OpenPetUpgradeCallBack;
        GameUI_Detail_Pet.Ins.openPotentialCallBack -= OpenPetPotentialCallBack;
        GameUI_Detail_Pet.Ins.openAdvanceCallBack -= OpenPetAdvanceCallBack;
        GameUI_Detail_Pet.Ins.openEvolutionCallBack -= OpenPetEvolutionCallBack;
        GameUI_Detail_Pet.Ins.openCompanionCallBack -= OpenPetCompanionCallBack;

        playerInfo.SetActive(false);
    }

    private void OpenPetUpgradeCallBack()
    {
        // Moving on to the upgrade window swaps all six detail handlers for a single close handler
        // on that window. The potential, advance, evolution and companion handlers below follow
        // the same pattern.
        GameUI_Detail_Pet.Ins.closePetDetailCallBack -= ClosePetDetailCallBack;
        GameUI_Detail_Pet.Ins.openUpgradeCallBack -= OpenPetUpgradeCallBack;
        GameUI_Detail_Pet.Ins.openPotentialCallBack -= OpenPetPotentialCallBack;
        GameUI_Detail_Pet.Ins.openAdvanceCallBack -= OpenPetAdvanceCallBack;
        GameUI_Detail_Pet.Ins.openEvolutionCallBack -= OpenPetEvolutionCallBack;
        GameUI_Detail_Pet.Ins.openCompanionCallBack -= OpenPetCompanionCallBack;

        GameUI_GameCardUpdrate.Ins.closeCallBack += CloseUpgratePetCallBack;
    }

    private void OpenPetPotentialCallBack()
    {
        GameUI_Detail_Pet.Ins.closePetDetailCallBack -= ClosePetDetailCallBack;
        GameUI_Detail_Pet.Ins.openUpgradeCallBack -= OpenPetUpgradeCallBack;
        GameUI_Detail_Pet.Ins.openPotentialCallBack -= OpenPetPotentialCallBack;
        GameUI_Detail_Pet.Ins.openAdvanceCallBack -= OpenPetAdvanceCallBack;
        GameUI_Detail_Pet.Ins.openEvolutionCallBack -= OpenPetEvolutionCallBack;
        GameUI_Detail_Pet.Ins.openCompanionCallBack -= OpenPetCompanionCallBack;

        GameUI_Potential.Ins.closePotentialCallBack += ClosePotentialPetCallBack;
    }

    private void OpenPetAdvanceCallBack()
    {
        GameUI_Detail_Pet.Ins.closePetDetailCallBack -= ClosePetDetailCallBack;
        GameUI_Detail_Pet.Ins.openUpgradeCallBack -= OpenPetUpgradeCallBack;
        GameUI_Detail_Pet.Ins.openPotentialCallBack -= OpenPetPotentialCallBack;
        GameUI_Detail_Pet.Ins.openAdvanceCallBack -= OpenPetAdvanceCallBack;
        GameUI_Detail_Pet.Ins.openEvolutionCallBack -= OpenPetEvolutionCallBack;
        GameUI_Detail_Pet.Ins.openCompanionCallBack -= OpenPetCompanionCallBack;

        GameUI_Pet_Stage.ins.closePetStageCallBack += CloseAdvanceCallBack;
    }

    private void OpenPetEvolutionCallBack()
    {
        GameUI_Detail_Pet.Ins.closePetDetailCallBack -= ClosePetDetailCallBack;
        GameUI_Detail_Pet.Ins.openUpgradeCallBack -= OpenPetUpgradeCallBack;
        GameUI_Detail_Pet.Ins.openPotentialCallBack -= OpenPetPotentialCallBack;
        GameUI_Detail_Pet.Ins.openAdvanceCallBack -= OpenPetAdvanceCallBack;
        GameUI_Detail_Pet.Ins.openEvolutionCallBack -= OpenPetEvolutionCallBack;
        GameUI_Detail_Pet.Ins.openCompanionCallBack -= OpenPetCompanionCallBack;

        GameUI_Evolution.ins.closePetEvolutionCallBack += CloseEvolutionCallBack;
    }

    private void OpenPetCompanionCallBack()
    {
        GameUI_Detail_Pet.Ins.closePetDetailCallBack -= ClosePetDetailCallBack;
        GameUI_Detail_Pet.Ins.openUpgradeCallBack -= OpenPetUpgradeCallBack;
        GameUI_Detail_Pet.Ins.openPotentialCallBack -= OpenPetPotentialCallBack;
        GameUI_Detail_Pet.Ins.openAdvanceCallBack -= OpenPetAdvanceCallBack;
        GameUI_Detail_Pet.Ins.openEvolutionCallBack -= OpenPetEvolutionCallBack;
        GameUI_Detail_Pet.Ins.openCompanionCallBack -= OpenPetCompanionCallBack;

        GameUI_PetCompanion.Ins.closeCompanionCallBack += ClosePetCompanionCallBack;
    }

    /// <summary>
    /// 打开技能重置界面...
    /// </summary>
    private void OpenSkillResetMainCallBack()
    {
        // Only the reset handler is removed here; the close-detail handler stays attached. Player
        // info is shown while the reset window is open.
        GameUI_Detail_Skill.ins.openResetSkillCallBack -= OpenSkillResetMainCallBack;

        GameUI_Skill_ResetMain.ins.closeCallBack += CloseSkillResetMainCallBack;

        playerInfo.SetActive(true);
    }

    private void CloseUpgratePetCallBack()
    {
        GameUI_GameCardUpdrate.Ins.closeCallBack -= CloseUpgratePetCallBack;
        AppearUI();
        // Each sub-window close handler detaches itself, shows the screen, re-initialises only the
        // main pet and hides player info. The upgrade and advance handlers also refresh skills.
        petManager.mainPet.Init();
        skillManager.Init();
        playerInfo.SetActive(false);
    }

    private void ClosePotentialPetCallBack()
    {
        GameUI_Potential.Ins.closePotentialCallBack -= ClosePotentialPetCallBack;
        AppearUI();
        petManager.mainPet.Init();
        playerInfo.SetActive(false);
    }

    private void CloseAdvanceCallBack()
    {
        GameUI_Pet_Stage.ins.closePetStageCallBack -= CloseAdvanceCallBack;
        AppearUI();
        petManager.mainPet.Init();
        skillManager.Init();
        playerInfo.SetActive(false);
    }

    private void CloseEvolutionCallBack(string id)
    {
        GameUI_Evolution.ins.closePetEvolutionCallBack -= CloseEvolutionCallBack;
        AppearUI();
        petManager.mainPet.Init();
        playerInfo.SetActive(false);
    }

    private void ClosePetCompanionCallBack()
    {
        GameUI_PetCompanion.Ins.closeCompanionCallBack -= ClosePetCompanionCallBack;
        AppearUI();
        petManager.mainPet.Init();
        playerInfo.SetActive(false);
    }

    private void CloseSkillResetMainCallBack()
    {
        // Hides player info and refreshes skills and pets, but does not call AppearUI.
        playerInfo.SetActive(false);
        GameUI_Skill_ResetMain.ins.closeCallBack -= CloseSkillResetMainCallBack;
        skillManager.Init();
        petManager.Init();
    }

    public void ClickPetListCtrl(GameObject obj)
    {
        GameUI_Ctrl_TeamPet petCtrl = obj.GetComponent<GameUI_Ctrl_TeamPet>();

        // Slots not yet open at the player's level ignore clicks.
        if (!ClientBaseConfig.Instance.data.BeTeamOpen(petCtrl.teamIndex,GamePlayer.Instance.data.playerLevel))
        {
            return;
        }

        // The clicked control's team and list indices are copied into the fields and into
        // petManager before its Init. Equipment then uses teamIndex directly rather than the
        // card's team index.
        teamIndex = petCtrl.teamIndex;

        listIndex = petCtrl.index;
        petManager.listIndex = listIndex;
        petManager.teamIndex = petCtrl.teamIndex;

        Debug.Log("ChooseIndex" + teamIndex);

        petManager.Init();


        equipmentManager.teamIndex = teamIndex;
        if (petManager.mainPet.card != null)
        {
            skillManager.cardId = petManager.mainPet.card.id;
        }
        else
        {
            skillManager.cardId = string.Empty;
        }
        equipmentManager.Init();
        skillManager.Init();

    }

    public void ClickLeftPet()
    {
    }

    public void ClickRightPet()
    {
    }

    public void ClickChangePetPositiom()
    {
        HideUI();

        // The screen stays hidden until the team-change window closes. Its close handler re-runs
        // Init, which resets the selection to slot 4.
        GameUI_Con_TeamChange.Ins.InstanceUIObj();

        GameUI_TeamChange.Ins.clickCloseCallBack += ChangePetPositionCloseCallBack;
        GameTeam.Instance.gameChangeTeamPositionCallBack += ChangeTeamPos;
    }

    private void ChangePetPositionCloseCallBack()
    {
        AppearUI();
        Init();
        GameUI_TeamChange.Ins.clickCloseCallBack -= ChangePetPositionCloseCallBack;
        GameTeam.Instance.gameChangeTeamPositionCallBack -= ChangeTeamPos;
    }

    public void ClickAutoInstall()
    {
        AutoInstallEquipment();
    }

    private void AutoInstallEquipmentCallBack()
    {
        equipmentManager.Init();
    }

    private void AutoInstallEquipment()
    {
        if (petManager.mainPet.card != null)
        {
            // A false return shows the equipment-not-enough prompt. On success, the refresh comes
            // through AutoInstallEquipmentCallBack, which rebuilds only the equipment panel.
            if (GameTeam.Instance.AutoInstallEquipment(petManager.mainPet.card.teamIndex) == false)
            {
                GameUI_Con_Other_FastTurn.type = FastTurnType.EquipmentNotEnough;
                GameUI_Con_Other_FastTurn.Ins.InstanceUIObj();
            }
        }
    }

    public void ChangeTeamPos(int index1, int index2)
    {
    }

    public void ChangeTeamIndex(int index)
    {
        // Same steps as ClickPetListCtrl, but the control is taken from petManager.pets[index] and
        // there is no team-open check.
        GameUI_Ctrl_TeamPet petCtrl = petManager.pets[index];

        teamIndex = petCtrl.teamIndex;
        listIndex = index;
        petManager.listIndex = listIndex;
        petManager.teamIndex = petCtrl.teamIndex;
        petManager.Init();
        equipmentManager.teamIndex = teamIndex;
        if (petManager.mainPet.card != null)
        {
            skillManager.cardId = petManager.mainPet.card.id;
        }
        else
        {
            skillManager.cardId = string.Empty;
        }
        equipmentManager.Init();
        skillManager.Init();
    }

    public void ClickUpdrade()
    {
        if (petManager.mainPet.card != null)
        {
            // Upgrades the main pet. When the slot is empty, the LANG_221 message shows instead.
            GameUI_Con_Upgrade_Pet.petId = petManager.mainPet.card.id;
            GameUI_Con_Upgrade_Pet.Ins.InstanceUIObj();

            GameUI_GameCardUpdrate.Ins.closeCallBack += PetUpgradeOverCallBack;

            HideUI();
        }
        else
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_221));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
        }
    }

    public void ClickStage()
    {
        // The level gate comes before the pet check. A level 9 player sees LANG_222 even with a
        // pet; level 10 passes.
        if (GamePlayer.Instance.data.playerLevel < 10)
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_222));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            return;
        }

        if (petManager.mainPet.card != null)
        {
            GameUI_Con_Pet_Stage.Ins.petId = petManager.mainPet.card.id;
            GameUI_Con_Pet_Stage.Ins.InstanceUIObj();

            GameUI_Pet_Stage.ins.closePetStageCallBack += PetStageOverCallBack;

            HideUI();
        }
        else
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_221));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
        }
    }

    public void ClickEvolution()
    {
        // Checks run in this order: level below 6 (LANG_224), pet in training (LANG_124), cannot
        // evolve (LANG_155), no pet (LANG_221). For example, a level 5 player with a training pet
        // sees only LANG_224.
        if (GamePlayer.Instance.data.playerLevel < 6)
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_224));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            return;
        }

        if (petManager.mainPet.card != null && GameEducate.Instance.trainingPetsList.Contains(petManager.mainPet.card.id))
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_124));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            return;
        }

        if (petManager.mainPet.card != null)
        {
            if (petManager.mainPet.card.CanEvolution)
            {
                GameUI_Con_Pet_Evolution.Ins.petId = petManager.mainPet.card.id;
                GameUI_Con_Pet_Evolution.Ins.InstanceUIObj();

                GameUI_Evolution.ins.closePetEvolutionCallBack += PetEvolutionOverCallBack;

                HideUI();
            }
            else
            {
                GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_155));
                GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            }
        }
        else
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_221));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
        }
    }

    public void ClickChange()
    {
        // Unlike ClickChangePet, this opens the chooser whenever the team is open, even if the
        // slot already has a card.
        if (ClientBaseConfig.Instance.data.BeTeamOpen(teamIndex, GamePlayer.Instance.data.playerLevel))
        {
            OpenChoosePet();
        }
        else
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_220));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
        }
    }

    private void PetStageOverCallBack()
    {
        // Refreshes only the pet panel.
        GameUI_Pet_Stage.ins.closePetStageCallBack -= PetStageOverCallBack;

        AppearUI();
        petManager.Init();
    }

    private void PetEvolutionOverCallBack(string id)
    {
        GameUI_Evolution.ins.closePetEvolutionCallBack -= PetEvolutionOverCallBack;
        AppearUI();
        // Ignores the event's id. It re-reads the card id from the current team slot and rebuilds
        // the pet and skill panels around it.
        string _id = GameTeam.Instance.teams[teamIndex].card.id;
        petManager.Init(_id);
        skillManager.cardId = GameCards.Instance.dic[_id].id;
        skillManager.Init();
    }

    private void PetUpgradeOverCallBack()
    {
        GameUI_GameCardUpdrate.Ins.closeCallBack -= PetUpgradeOverCallBack;
        AppearUI();

        petManager.Init();
        skillManager.Init();
    }

    private void ChoosePetOverCallBack(string id)
    {
        GameUI_GamePetChoose.instance.choosePetOverCallBack -= ChoosePetOverCallBack;
        GameUI_GamePetChoose.instance.choosePetCancelCallBack -= ChoosePetCancelCallBack;

        AppearUI();
        // The panels refresh when GameTeam raises its set-team event, handled by
        // SetTeamCardCallBack.
        GameTeam.Instance.SetTeam(teamIndex,id);
    }

    /// <summary>
    /// 小界面生成调用 
    /// </summary>
    public void ChooseIndexPet(int _teamIndex)
    {
        // Maps team index to list position: 0→2, 1→1, 2→3, 3→4, 4→0, 5→5. For example, team 2
        // selects list position 3. Any other value keeps the previous listIndex.
        switch (_teamIndex)
        {
            case 0:
                petManager.listIndex = 2;
                break;
            case 1:
                petManager.listIndex = 1;
                break;
            case 2:
                petManager.listIndex = 3;
                break;
            case 3:
                petManager.listIndex = 4;
                break;
            case 4:
                petManager.listIndex = 0;
                break;
                case 5:
                petManager.listIndex = 5;
                break;
        }
        teamIndex = _teamIndex;
        petManager.teamIndex = _teamIndex;
        petManager.Init();
        // Reads mainPet.card after petManager.Init. Equipment follows the card's team index, and
        // skills follow its id.
        equipmentManager.teamIndex = petManager.mainPet.card.teamIndex;
        skillManager.cardId = petManager.mainPet.card.id;
        equipmentManager.Init();
        skillManager.Init();
    }

}
