/*
 * An edit panel for a guild member's role. Init reads the member's current body type from
 * ServerGuild and preselects the matching tag, the tag manager tracks the choice, and Confirm
 * either says nothing changed or sends the new role through GameGuild.
 */
using UnityEngine;

public class GameUI_Ctrl_UnionBodyEdit : MonoBehaviour
{
    public string EditplayerID;
    public GameUI_Ctrl_UnionBodyTagManager tagManager;
    public UILabel playerName;

    public void Init(string ID,string Name)
    {

        // The stored bodyType integer is cast straight to GuildBodyState, so both must use the
        // same numbering.
        this.tagManager.Init((GuildBodyState)(ServerGuild.Instance.GetGuildBodyByID(ID).bodyType));
        this.playerName.text = Name;
        this.EditplayerID = ID;
    }

    void Confirm()
    {
        // Choosing the role the member already has only shows a message, with no request sent.
        if (ServerGuild.Instance.GetGuildBodyByID(this.EditplayerID).bodyType == (int)(this.tagManager.currentTag))
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_20248));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
        }
        else
        {
            Debug.Log("Confirm Edit Body");
            // The network-waiting UI opens before the role-change request is sent.
            GameUI_Neting.Ins.OpenUI(GameUIType.NONE);
            GameGuild.Instance.GameSetGuildBodyState(this.EditplayerID, (int)this.tagManager.currentTag);
        }

    }
    /// <summary>
    /// Clear resets the stored member id and name before the panel is hidden.
    /// </summary>
    public void CloseEditBody()
    {
        Debug.Log("CloseEditBody");
        Clear();
        this.gameObject.SetActive(false);
    }
    public void Clear()
    {
        EditplayerID = string.Empty;
        playerName.text = string.Empty;
    }
} 
