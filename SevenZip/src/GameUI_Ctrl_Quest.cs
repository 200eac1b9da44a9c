/*
 * Fills one row of a quest list from static quest data and lets the player claim its reward.
 * InitMainQuest and InitAchieveQuest follow the same order. Each hides every drop slot and award
 * group, sets the texts and icon, and calls InitDropInfo, which shows again only the rewards in
 * the quest's drop entry. Each then sets canGet and swaps the claim buttons. The stored questId,
 * canGet and isAchieve are read later by ClickGetAward, which hands the claim to GameUI_GameQuest.
 * Because canGet starts false, clicks do nothing until one of the init methods has marked the
 * quest claimable.
 */
using UnityEngine;

public class GameUI_Ctrl_Quest : MonoBehaviour
{
    public UITexture tx_QuestIcon;

    public UILabel label_QuestName;

    public UILabel label_QuestDes;

    public UILabel label_Progress;

    public UILabel label_Award_Gold;

    public UILabel label_Award_Gems;

    public UILabel label_Award_Trp;

    public UILabel label_Award_Exp;

    /// <summary>
    /// Reward slots filled in drop order. The slot with the same index in tx_DropPet holds the
    /// quality frame drawn over a card or skill icon.
    /// </summary>
    public UITexture[] tx_DropItem;

    /// <summary>
    /// Used at the same index as tx_DropItem, so it needs at least as many entries as the card and
    /// skill drops use.
    /// </summary>
    public UITexture[] tx_DropPet;

    public GameObject bt_CanGet;

    public GameObject bt_CannotGet;

    /// <summary>
    /// Kept so that ClickGetAward can name the quest to claim; set by both init methods.
    /// </summary>
    string questId = string.Empty;

    bool canGet = false;

    /// <summary>
    /// Chooses the claim path in ClickGetAward: true after InitAchieveQuest, false after
    /// InitMainQuest.
    /// </summary>
    bool isAchieve = false;

    /// <summary>
    /// Clears the texture references. The loop uses tx_DropItem's length to index both arrays, so
    /// it assumes tx_DropPet is at least as long.
    /// </summary>
    void OnDestroy()
    {
        tx_QuestIcon = null;
        for (int i = 0; i < tx_DropItem.Length; i++)
        {
            tx_DropItem[i] = null;
            tx_DropPet[i] = null;
        }
    }

    public void InitMainQuest(string questId, bool isCanGet)
    {
        this.questId = questId;
        isAchieve = false;

		ClientQuestCtrl quest = ClientQuestData.Instance.GetQuestById(questId);

        // Everything starts hidden because the same row can be filled again for another quest, and
        // InitDropInfo only switches on what the new drop entry contains.
        for (int i = 0; i < tx_DropItem.Length; i++)
        {
            tx_DropItem[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < tx_DropPet.Length; i++)
        {
            tx_DropPet[i].gameObject.SetActive(false);
        }
        // The award labels are hidden through their parent groups. InitDropInfo re-enables the
        // parent of each currency it finds.
        label_Award_Gold.transform.parent.gameObject.SetActive(false);
        label_Award_Gems.transform.parent.gameObject.SetActive(false);
        label_Award_Exp.transform.parent.gameObject.SetActive(false);
        label_Award_Trp.transform.parent.gameObject.SetActive(false);

        label_QuestName.text = quest.name;
        label_QuestDes.text = quest.name;

		// The icon depends on finishType. Other finish types assign no texture, so the row keeps
		// whatever icon it had before.
		if (quest.finishType == (int)QuestCompleteType.ZHANSHENGGUANQIA) {
			tx_QuestIcon.mainTexture = HxSingleton<HxIO>.Ins.LoadOther ("Fight");
        }
		else if (quest.finishType == (int)QuestCompleteType.NPCTALK) {
			// For NPCTALK, finishValue[0] is read as a dialog id. The portrait comes from the
			// first dialog entry whose npcId is not "0".
			string dialogId = quest.finishValue[0];
			ClientDialogCtrl[] clientDialogCtrls = ClientDialogData.Instance.GetDialogById (dialogId);

			string icon = string.Empty;
			foreach (ClientDialogCtrl ctrl in clientDialogCtrls) {
				if (ctrl.npcId != "0") {
					icon = ctrl.npcId;
					break;
				}
			}
			tx_QuestIcon.mainTexture = HxSingleton<HxIO>.Ins.LoadPhoto (icon);
			// The offset is added to the current position rather than assigned, so each NPCTALK
			// init on the same object moves the icon by another (0, 6, -2).
			tx_QuestIcon.transform.localPosition += new Vector3 (0f, 6f, -2f);
		}

        InitDropInfo(quest.dropId);

        // For main quests the caller decides whether the quest can be claimed. Progress is
        // therefore only ever shown as 1/1 or 0/1.
        canGet = isCanGet;

        if (canGet)
        {
            bt_CanGet.SetActive(true);
            bt_CannotGet.SetActive(false);
            // The object name is a two-character prefix followed by the quest id, for example "11"
            // + "105" gives "11105". The prefix differs between the claimable and unclaimable
            // branches here and in InitAchieveQuest.
            name = "11" + questId;
            label_Progress.text = "1/1";
        }
        else
        {
            bt_CanGet.SetActive(false);
            bt_CannotGet.SetActive(true);
            name = "12" + questId;
            label_Progress.text = "0/1";
        }
    }

    /// <summary>
    /// Shows the rewards of one drop entry. If the id is not in ClientDropData, it returns at once
    /// and every slot stays hidden.
    /// </summary>
    void InitDropInfo(string dropId)
    {
		if (!ClientDropData.Instance.dic.ContainsKey (dropId)) {
			return;
		}
        ClientDropCtrl[] drops = ClientDropData.Instance.dic[dropId];

        // itemIndex counts texture slots used by cards, equipment, skills and items. otherIndex
        // counts the currency groups placed so far.
        int itemIndex = 0;
        int otherIndex = 0;
        foreach (ClientDropCtrl drop in drops)
        {
            // drop.type is a numeric string; int.Parse throws if it is not numeric. Types with no
            // case below are skipped and use no slot.
            DropType type = (DropType)(int.Parse(drop.type));

            switch (type)
            {
                case DropType.CARD:
                    // Cards take their icon from the card table and a quality frame named "Q_Lv"
                    // plus the quality, for example quality 3 gives "Q_Lv3".
                    tx_DropItem[itemIndex].mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(ClientCardData.Instance.dic[drop.id].icon);
                    tx_DropItem[itemIndex].gameObject.SetActive(true);

                    tx_DropPet[itemIndex].mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon("Q_Lv" + ClientCardData.Instance.dic[drop.id].quality.ToString());
                    tx_DropPet[itemIndex].gameObject.SetActive(true);

                    tx_DropItem[itemIndex].GetComponent<GameUI_Ctrl_Icon>().Init(drop.id, DropType.CARD);
                    itemIndex++;
                    break;
                case DropType.EQUIP:
                    tx_DropItem[itemIndex].mainTexture = ClientDropData.Instance.GetDropIcon(drop.id, DropType.EQUIP);
                    tx_DropItem[itemIndex].gameObject.SetActive(true);
                    tx_DropItem[itemIndex].GetComponent<GameUI_Ctrl_Icon>().Init(drop.id, DropType.EQUIP);

                    itemIndex++;
                    break;
                case DropType.SKILL:
                    tx_DropItem[itemIndex].mainTexture = ClientDropData.Instance.GetDropIcon(drop.id, DropType.SKILL);
                    tx_DropItem[itemIndex].gameObject.SetActive(true);
                    // Skill icons are forced to a 47 by 47 scale. Their frame is moved 2 units
                    // further along negative z by adding to its current position.
                    tx_DropItem[itemIndex].transform.localScale = new Vector3(47f, 47f, 1f);

                    tx_DropPet[itemIndex].mainTexture = HxSingleton<HxIO>.Ins.LoadSkill("Q_" + ClientSkillData.Instance.dic[drop.id].quality.ToString());
                    tx_DropPet[itemIndex].gameObject.SetActive(true);
                    tx_DropPet[itemIndex].transform.localPosition += new Vector3(0f, 0f, -2f);

                    tx_DropItem[itemIndex].GetComponent<GameUI_Ctrl_Icon>().Init(drop.id, DropType.SKILL);
                    itemIndex++;
                    break;
                case DropType.ITEM:
                    tx_DropItem[itemIndex].mainTexture = ClientDropData.Instance.GetDropIcon(drop.id, DropType.ITEM);
                    tx_DropItem[itemIndex].gameObject.SetActive(true);
                    tx_DropItem[itemIndex].GetComponent<GameUI_Ctrl_Icon>().Init(drop.id, DropType.ITEM);
                    itemIndex++;
                    break;
                case DropType.EXP:
                    label_Award_Exp.text = "X" + drop.count.ToString();
                    label_Award_Exp.gameObject.SetActive(true);
                    // Currency groups line up along x in the order they appear in the drop list,
                    // 70 units apart. If gold comes first and exp second, gold sits at x 0 and exp
                    // at x 70.
                    label_Award_Exp.transform.parent.localPosition = new Vector3(otherIndex * 70, 0f, 0f);
                    label_Award_Exp.transform.parent.gameObject.SetActive(true);
                    otherIndex++;
                    break;
                case DropType.GEM:
                    label_Award_Gems.text = "X" + drop.count.ToString();
                    label_Award_Gems.gameObject.SetActive(true);
                    label_Award_Gems.transform.parent.localPosition = new Vector3(otherIndex * 70, 0f, 0f);
                    label_Award_Gems.transform.parent.gameObject.SetActive(true);
                    otherIndex++;
                    break;
                case DropType.GOLD:
                    label_Award_Gold.text = "X" + drop.count.ToString();
                    label_Award_Gold.gameObject.SetActive(true);
                    label_Award_Gold.transform.parent.localPosition = new Vector3(otherIndex * 70, 0f, 0f);
                    label_Award_Gold.transform.parent.gameObject.SetActive(true);
                    otherIndex++;
                    break;
                case DropType.Trp:
                    label_Award_Trp.text = "X" + drop.count.ToString();
                    label_Award_Trp.gameObject.SetActive(true);
                    label_Award_Trp.transform.parent.localPosition = new Vector3(otherIndex * 70, 0f, 0f);
                    label_Award_Trp.transform.parent.gameObject.SetActive(true);
                    otherIndex++;
                    break;
            }
        }
    }

   

    /// <summary>
    /// Fills the row for an achievement. The progress label reads reapetCount over the floored
    /// target in finishValue[0], so a count of 3 with target "5" shows "3/5".
    /// </summary>
    public void InitAchieveQuest(string questId, int reapetCount)
    {
        this.questId = questId;
        isAchieve = true;
		ClientQuestCtrl quest = ClientQuestData.Instance.GetQuestById(questId);

        for (int i = 0; i < tx_DropItem.Length; i++)
        {
            tx_DropItem[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < tx_DropPet.Length; i++)
        {
            tx_DropPet[i].gameObject.SetActive(false);
        }
        label_Award_Gold.transform.parent.gameObject.SetActive(false);
        label_Award_Gems.transform.parent.gameObject.SetActive(false);
        label_Award_Exp.transform.parent.gameObject.SetActive(false);
        label_Award_Trp.transform.parent.gameObject.SetActive(false);

        label_QuestName.text = quest.name;
        label_QuestDes.text = quest.desc;
        label_Progress.text = reapetCount.ToString() + "/" + Mathf.FloorToInt(float.Parse(quest.finishValue[0])).ToString();

        // finishType is read as an AchieveType here. Only GachaSkill and UpdateEquip set an icon;
        // other types keep the previous texture.
        AchieveType type = (AchieveType)quest.finishType;
        switch (type)
        {
            case AchieveType.GachaSkill:
                tx_QuestIcon.mainTexture = HxSingleton<HxIO>.Ins.LoadOther("Mail_Skill");
                break;
            case AchieveType.UpdateEquip:
                tx_QuestIcon.mainTexture = HxSingleton<HxIO>.Ins.LoadOther("Eq_Up");
                break;
        }

        InitDropInfo(quest.dropId);

        canGet = false;
        // The (int) cast truncates toward zero, which matches FloorToInt above for non-negative
        // targets. With target "5", counts of 5 or more make the row claimable.
        if (reapetCount >= (int)float.Parse(quest.finishValue[0]))
        {
            canGet = true;
        }

        if (canGet)
        {
            bt_CanGet.SetActive(true);
            bt_CannotGet.SetActive(false);
            name = "31" + questId;
        }
        else
        {
            bt_CanGet.SetActive(false);
            bt_CannotGet.SetActive(true);
            name = "32" + questId;
        }
    }

    /// <summary>
    /// Does nothing until the row is claimable, then sends questId to the achievement path or the
    /// main quest path according to isAchieve.
    /// </summary>
    public void ClickGetAward()
    {
        if (!canGet)
        {
            return;
        }
        if (isAchieve)
        {
            GameUI_GameQuest.Ins.FinishAchieveQuest(questId);
        }
        else
        {
            GameUI_GameQuest.Ins.QuestGetAward(questId);
        }
    }
}
