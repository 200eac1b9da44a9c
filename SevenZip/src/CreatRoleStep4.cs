using UnityEngine;

/// <summary>
/// Last step of making a role: pick one of the role models and a name (typed or drawn at random),
/// then confirm. In the opening the choice goes to BeginAnimationCon, otherwise to
/// GameUI_GameChooseRole, and either one sends it to the server.
/// </summary>
public class CreatRoleStep4 : MonoBehaviour
{
    public UIInput input_Name;
    // The role id sent is the button's place in this array plus one.
    public GameUI_Ctrl_PlayerChoose[] btns;

    private GameUI_Ctrl_PlayerChoose nowChoose;

    /// <summary>
    /// Starts with the first role chosen and a random name for it.
    /// </summary>
    public void DoBeforeEntering()
    {
        for (int i = 0; i < btns.Length; i++)
        {
            btns[i].Cancel();
        }
        nowChoose = btns[0];
        nowChoose.Choose();
        ClickRandomName();
    }

    void ClickMod(GameObject obj)
    {
        GameUI_Ctrl_PlayerChoose ctrl = obj.GetComponent<GameUI_Ctrl_PlayerChoose>();
        if (ctrl == null || ctrl == nowChoose)
            return;
        nowChoose.Cancel();
        nowChoose = ctrl;
        nowChoose.Choose();
    }

    void ClickRandomName()
    {
        input_Name.text = ClientRoleNameData.Instance.GetPlayerName((int)nowChoose.sex, 0);
    }

    void ClickOK()
    {
        string roleName = input_Name.text.Trim();
        if (roleName.Equals(string.Empty))
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_194));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            return;
        }
        // A non-empty result is the word that may not be used.
        string word = ClientRoleNameData.Instance.CheckSensitiveKeywords(roleName);
        if (!word.Equals(string.Empty))
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, word);
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            return;
        }

        int sex = (int)nowChoose.sex;
        int roleId = System.Array.IndexOf(btns, nowChoose) + 1;
        if (BeginAnimationCon.Ins != null)
        {
            BeginAnimationCon.Ins.SaveRoleInfo(roleName, sex, roleId);
            BeginAnimationCon.Ins.SetNickName();
        }
        else
        {
            GameUI_GameChooseRole.Ins.SaveRoleInfo(roleName, sex, roleId);
            GameUI_GameChooseRole.Ins.SetNickName();
        }
    }
}
