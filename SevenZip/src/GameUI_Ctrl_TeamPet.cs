/*
 * Shows one small team slot for teamIndex. Init reads the open level from config and the team card
 * from GameTeam. It then shows the pet icon, or an add sprite with the remind marker once the
 * player has reached the open level, or a level label while the slot is still locked.
 * InitServerData shows another player's card from serverCard instead.
 */
using UnityEngine;

public class GameUI_Ctrl_TeamPet : MonoBehaviour
{
    public GameCardCtrl card;
    public ServerCardCtrl serverCard;
    public UITexture icon;
    public UISprite lockSprite;
    public UISprite lockBG;
    public int openLevel;
    public int index;
    public int teamIndex;
    public UILabel level;
    public GameObject remind;

    public void Init()
    {
        openLevel = ClientBaseConfig.Instance.data.team_member_open_level[teamIndex];
        // Whatever card was set before Init is replaced by the team card at teamIndex.
        card = GameTeam.Instance.teams[teamIndex].card;
        if (card != null)
        {
            icon.enabled = true;
            icon.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(card.data.icon);
            icon.transform.localScale = new Vector3(90, 90, 90);
            lockSprite.enabled = false;
            lockBG.enabled = false;
            level.enabled = false;
            remind.SetActive(false);
        }
        else
        {
            icon.enabled = false;
            lockSprite.enabled = true;
            lockBG.enabled = true;
            // Example: with openLevel 10, a player at level 10 sees the add sprite and a player at
            // level 9 sees Lv.10.
            if (GamePlayer.Instance.data.playerLevel >= openLevel)
            {
                lockSprite.spriteName = "Ctrl_Team_Add";
                lockSprite.enabled = true;
                level.enabled = false;
                remind.SetActive(true);
            }
            else
            {
                level.enabled = true;
                level.text = "Lv." + openLevel;
                lockSprite.enabled = false;
                remind.SetActive(false);
            }
            
        }
    }

    public void InitServerData()
    {
        if (serverCard != null)
        {
            // The server path has no open-level check, and an empty server slot shows only the
            // background.
            ClientCardCtrl card = ClientCardData.Instance.dic[serverCard.cardId];
            icon.enabled = true;
            lockSprite.enabled = false;
            lockBG.enabled = false;
            level.enabled = false;
            icon.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(card.icon);
            icon.transform.localScale = new Vector3(90, 90, 90);
        }
        else
        {
            icon.enabled = false;
            lockSprite.enabled = false;
            lockBG.enabled = true;
            level.enabled = false;
        }

    }

    public void Clear()
    {
        icon = null;
        lockSprite = null;
        lockBG = null;
        remind = null;
        level = null;
    }
}
