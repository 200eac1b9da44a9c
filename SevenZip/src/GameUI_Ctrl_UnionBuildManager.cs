/*
 * The create-guild form. Init shows the diamond cost from config. BuildUnion checks the player's
 * diamonds and the entered name, then opens a confirm dialog whose callback sends the create
 * request.
 */
using UnityEngine;

public class GameUI_Ctrl_UnionBuildManager : MonoBehaviour
{
   
    public UILabel FeeLabel ;
    public UILabel emptyTag;
    public UIInput BuildUnionInput;
    public GameObject Receiver;

    public void Clear()
    {
        
    }
    public void Init()
    {

        // The cost shown here is the same guildGem value that BuildUnion compares with the
        // player's diamonds.
        FeeLabel.text = string.Format("Consume {0} Diamonds",ClientBaseConfig.Instance.data.guildGem);
    }

    void Update()
    {
        
    }

    public void BuildUnion()
    {
        // Too few diamonds ends the attempt before the name is even checked.
        if (GamePlayer.Instance.data.gem < ClientBaseConfig.Instance.data.guildGem)
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW,ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_216));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            return;
        }
        if (this.BuildUnionInput.text != string.Empty)
        {
            // CheckSensitiveKeywords returns an empty string when the name passes, and otherwise
            // returns text that is put in front of the rejection message.
            string msg = ClientRoleNameData.Instance.CheckSensitiveKeywords(this.BuildUnionInput.text);
            if (!msg.Equals(string.Empty))
            {
                
                GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, msg + " cannot be used as a guild name");
				GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
                return;
            }
            string str = BuildUnionInput.text;
            // Any space anywhere in the name rejects it.
            if (str.Contains(" ")) {
                GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, "black spaces is not allowed");
                GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
                return;
            }
            
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.ALL, string.Format("Are you sure spend {0} diamonds creating guilds?", ClientBaseConfig.Instance.data.guildGem));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            // The handler is added only after every check passes, so the create request waits for
            // the player to confirm.
            GameUI_Confirm.Ins.clickConfirmCallBack += HandleclickConfirmCallBack;
        }
        else {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, "Guild name can not be empty!");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
        }
        
    }
    void HandleclickConfirmCallBack()
    {
        // The handler removes itself first, so one confirmation sends one create request.
        GameUI_Confirm.Ins.clickConfirmCallBack -= HandleclickConfirmCallBack;
        Debug.Log("BuildUnion：" + BuildUnionInput.text);
        this.Receiver.SetActive(true);
        GameUI_Neting.Ins.OpenUI(GameUIType.NONE);
        // The name is read from the input again at confirm time, not when the checks ran.
        ServerGuild.Instance.CreateGuild(BuildUnionInput.text);
    }

}
