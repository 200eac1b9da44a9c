/*
 * Controls the guild activity panel and remembers which sub-panel to open. Awake and
 * ResetOpenUIType set that back to the default. OpenGuild asks the server for the player's guild
 * behind a waiting overlay. The reply then opens either the own-guild panel or the guild list.
 */
using UnityEngine;

public class GameUI_Con_MyGuildActivity : GameUIConbase
{
    public static GameUI_Con_MyGuildActivity Ins;

    public GameUIType curType;
    public GameUIType defaultOpenType=GameUIType.Game_Union_Bless;

    void Awake()
    {
        Ins = this;
        curType = defaultOpenType;
    }

    public override GameObject InstanceUIObj()
    {
        // Loads the prefab named by uiObjName and places it under this object with an identity
        // local transform; the base InstanceUIObj is not called.
        GameObject tempObj = (GameObject)Instantiate((GameObject)Resources.Load(uiObjName));
        tempObj.transform.parent = this.gameObject.transform;
        tempObj.transform.localPosition = Vector3.zero;
        tempObj.transform.localRotation = Quaternion.identity;
        tempObj.transform.localScale = new Vector3(1, 1, 1);
        tempObj.SetActive(true);
        return tempObj;
    }

    public void ResetOpenUIType()
    {
        curType = defaultOpenType;
    }

    /// <summary>
    /// The waiting overlay opens before the request and is closed when the reply arrives.
    /// </summary>
    public void OpenGuild(){
        GameUI_Neting.Ins.OpenUI(GameUIType.NONE);
        ServerGuild.Instance.getMyGuildCallBack += this.GuildBtnCallBack;
        ServerGuild.Instance.GetMyGuild();
    }


    private void GuildBtnCallBack(bool isinguild)
    {
        // Unsubscribing here stops this handler from running again on later guild replies.
        ServerGuild.Instance.getMyGuildCallBack -= this.GuildBtnCallBack;
        if (isinguild){
            GameUI_Neting.Ins.CloseUI(GameUIType.NONE);
            GameUI_Con_MyUnion.Ins.InstanceUIObj();
        }else{
            GameUI_Neting.Ins.CloseUI(GameUIType.NONE);
            GameUI_Con_Union.Ins.InstanceUIObj();
        }
    }
}
