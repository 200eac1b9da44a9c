/*
 * Shows one flashy match entry. The entry has its name, an enter button if the player's level is
 * high enough or an unlock hint if not, and a row of possible drops. InitData first hides every
 * drop slot and then fills one slot for each non-empty drop id. The first two characters of the id
 * choose how the icon, its GameUI_Ctrl_Icon and any quality background are loaded. ClickGoFight
 * enters the match with the stored id and stamina cost and records the id in ServerBattle.
 */
using UnityEngine;
public class GameUI_Ctrl_FlashyMatch : MonoBehaviour {
	//战役根据战役id解锁精英关卡 根据玩家的等级 和经验 决定
	public UILabel label_BattleName;
	public UILabel label_ClearBattle;
	public UITexture[] array_Drops;
	public UITexture[] array_DropBG;
	public GameObject bt_Fight;
	public GameObject bt_NotFight;
	public int index;
	int useSt;
	string flashyID;
	string battleId;

	void OnDestroy()
	{
		// Walks both arrays using array_Drops' length, so array_DropBG must be at least as long.
		for (int i = array_Drops.Length,j=0; j < i; j++)
		{
			array_Drops[j]=null;
			array_DropBG[j]=null;
        }
    }
    private int GetBattleIndex(string  battleID)
    {
        // Removes every "Ba" and parses what remains, so "Ba12" gives 12; any other leftover text
        // makes int.Parse throw.
        string tempbattleindex = battleID.Replace("Ba", string.Empty);
		int index = int.Parse (tempbattleindex);
        return index;
    }
	public void InitData(ClientFlashyMatchCtrl ctrl)
	{
        flashyID = ctrl.magnificentMatchId;
		// battleId is the second underscore-separated part of the match id; an id without '_'
		// throws here.
		battleId=ctrl.magnificentMatchId.Split('_')[1];
        
		label_BattleName.text = ctrl.name;
		useSt = ctrl.stamina;
		// The enter button is available once the player's level reaches openLevel; below it, the
		// disabled button and the required level are shown.
		if (ServerPlayer.Instance.data.level >= ctrl.openLevel)
        {
			bt_Fight.SetActive(true);
			bt_NotFight.SetActive(false);
			label_ClearBattle.gameObject.SetActive(false);
		} else {
			bt_Fight.SetActive(false);
			bt_NotFight.SetActive(true);
			label_ClearBattle.gameObject.SetActive(true);
			label_ClearBattle.text="Reach Level [0000ff]"+ctrl.openLevel+"[-], can challenge";
		}
		//隐藏装备怪DropBG
		for (int i = 0; i < array_DropBG.Length;i++)
        {
			array_DropBG[i].gameObject.SetActive(false);
			array_DropBG[i].transform.parent.gameObject.SetActive(false);
		}
		for (int i = 0; i < array_Drops.Length; i++)
		{
			array_Drops[i].gameObject.SetActive(false);
        }
		int dropIndex = 0;
		if (ctrl.mayDrop.Length == 0)
		{

		}
		else
		{
			foreach (string drop in ctrl.mayDrop)
			{
				// Empty drop ids are skipped and do not use a slot, so the drops fill slots 0, 1,
				// 2 and so on with no gaps. There must not be more non-empty drops than slots.
				if (drop.Equals(string.Empty))
				{
					continue;
				}
                string val = drop.Substring(0, 2);
				array_DropBG[dropIndex].transform.parent.gameObject.SetActive(true);
				// Pet and skill drops also show a quality background, loaded by the card's or
				// skill's quality and scaled to that type's frame size. Equipment, item and stone
				// drops only rescale the icon and keep their background hidden.
				if (val.Equals("pe"))
				{
                    
                    ClientCardCtrl cardCtrl = ClientCardData.Instance.GetClientCardCtrl(drop);
					Texture tx = HxSingleton<HxIO>.Ins.LoadPetIcon(cardCtrl.icon);
					array_Drops[dropIndex].mainTexture = tx;
					array_Drops[dropIndex].transform.parent.gameObject.GetComponent<GameUI_Ctrl_Icon>().Init(drop, DropType.CARD);
                    int quality = cardCtrl.quality;
					array_DropBG[dropIndex].mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon("Q_Lv" + cardCtrl.quality);
					array_DropBG[dropIndex].gameObject.SetActive(true);
					array_DropBG[dropIndex].transform.localScale = new Vector3(78f, 78f, 1f);
					array_DropBG[dropIndex].transform.localPosition = new Vector3(0f, 0f, 1f);
                }
				else if (val.Equals("sk"))
				{
					Texture tx = HxSingleton<HxIO>.Ins.LoadSkill(ClientSkillData.Instance.GetClientSkillCtrl(drop).icon);
					array_Drops[dropIndex].mainTexture = tx;
					array_Drops[dropIndex].transform.parent.gameObject.GetComponent<GameUI_Ctrl_Icon>().Init(drop, DropType.SKILL);
                    array_DropBG[dropIndex].mainTexture = HxSingleton<HxIO>.Ins.LoadSkill("Q_" + ClientSkillData.Instance.GetClientSkillCtrl(drop).quality);
					array_DropBG[dropIndex].gameObject.SetActive(true);
					array_DropBG[dropIndex].transform.localScale = new Vector3(85f, 85f, 1f);
					array_DropBG[dropIndex].transform.localPosition = new Vector3(0f, 0f, -1f);
                }
				else if (val.Equals("eq"))
				{
					Texture tx = HxSingleton<HxIO>.Ins.LoadEquip(ClientEquipment.Instance.GetEquipCtrl(drop).icon);
					array_Drops[dropIndex].mainTexture = tx;
					array_Drops[dropIndex].transform.localScale = new Vector3(75f, 75f, 1f);
					array_Drops[dropIndex].transform.parent.gameObject.GetComponent<GameUI_Ctrl_Icon>().Init(drop, DropType.EQUIP);
                }
				else if (val.Equals("it"))
				{
					Texture tx = HxSingleton<HxIO>.Ins.LoadItem(ClientItemData.Instance.GetClientItemCtrl(drop).icon);
					array_Drops[dropIndex].mainTexture = tx;
					array_Drops[dropIndex].transform.localScale = new Vector3(75f, 75f, 1f);
					array_Drops[dropIndex].transform.parent.gameObject.GetComponent<GameUI_Ctrl_Icon>().Init(drop, DropType.ITEM);
                }
				else if (val.Equals("bs"))
				{
					Texture tx = HxSingleton<HxIO>.Ins.LoadStone(ClientStoneData.Instance.GetFirstStoneData(drop).icon);
					array_Drops[dropIndex].mainTexture = tx;
					array_Drops[dropIndex].transform.localScale = new Vector3(75f, 75f, 1f);
					array_Drops[dropIndex].transform.parent.gameObject.GetComponent<GameUI_Ctrl_Icon>().Init(drop, DropType.STONE);
				}
					array_Drops[dropIndex].gameObject.SetActive(true);
					// The slot index advances for every non-empty drop, whatever its prefix.
					dropIndex++;
			}
		}
	}
	void ClickGoFight()
	{
		// The match id used to enter the fight is also stored as EnterEliteId.
		GameUI_GameFlashyMatch.Ins.EnterFlashyMatch (flashyID, useSt);
        //通过战役里面的精英关卡进入战斗
        ServerBattle.Instance.EnterEliteId = flashyID;
	}
}
