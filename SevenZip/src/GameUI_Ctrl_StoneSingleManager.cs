/*
 * Refreshes the team stone slots for the team selected in GameUI_GameStone. Each slot is either
 * open at the player's current level, showing its stone or nothing, or locked, showing the
 * localized unlock text with the required level.
 */
using UnityEngine;

public class GameUI_Ctrl_StoneSingleManager : MonoBehaviour {
    public GameUI_Ctrl_StoneSingle[] singleStones;

	void Start () {
	
	}

    void Update()
    {

    }

    public void Init() 
    {
        GameTeamCtrl team = GameTeam.Instance.teams[GameUI_GameStone.instance.teamIndex];

        for (int i = 0; i < singleStones.Length; i++)
        {
            GameUI_Ctrl_StoneSingle s = singleStones[i];
            // team.stones is read for every slot before the open check, so it needs at least
            // singleStones.Length entries. A null entry means the slot is empty.
            GameStoneCtrl ctrl = team.stones[i];
            if (IsOpen(i))
            {
                s.openLevel.gameObject.SetActive(false);
                if (ctrl != null)
                {
                    s.stoneLevel.gameObject.SetActive(true);
                    s.stoneName.gameObject.SetActive(true);
                    s.icon.gameObject.SetActive(true);
                    s.stoneName.text = ctrl.name;
                    s.stoneName.color = GameTools.GetQualityBGColor(ctrl.quality);
                    s.stoneLevel.text = ctrl.level.ToString();
                    s.icon.mainTexture = HxSingleton<HxIO>.Ins.LoadStone(ctrl.icon);
                }
                else
                {
                    s.stoneLevel.gameObject.SetActive(false);
                    s.stoneName.gameObject.SetActive(false);
                    s.icon.gameObject.SetActive(false);
                }
            }
            else
            {
                // Each X in the text is replaced by the level from stone_slot_level. For example,
                // a required level of 30 turns X into 30.
                s.openLevel.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10136).Replace("X", GetOpenLevel(i).ToString());
                s.stoneLevel.gameObject.SetActive(false);
                s.stoneName.gameObject.SetActive(false);
                s.icon.gameObject.SetActive(false);
                s.openLevel.gameObject.SetActive(true);
            }
        }
    }

    private bool IsOpen(int index)
    {
        // Whether a slot is open is decided by the config, from the slot index and the player
        // level.
        return ClientBaseConfig.Instance.data.BeTeamStoneOpen(index, GamePlayer.Instance.data.playerLevel);
    }

    private int GetOpenLevel(int index) 
    {
        return ClientBaseConfig.Instance.data.stone_slot_level[index];
    }

}
