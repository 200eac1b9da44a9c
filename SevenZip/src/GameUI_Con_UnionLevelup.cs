/*
 * Registers itself as Ins and offers the same guild lookup as the guild activity controller: a
 * waiting overlay, a server request, then the own-guild panel or the guild list depending on the
 * reply.
 */
using UnityEngine;

public class GameUI_Con_UnionLevelup : GameUIConbase
{
    public static GameUI_Con_UnionLevelup Ins;

    void Awake()
    {
        Ins = this;
    }
    public void OpenGuild(){
        GameUI_Neting.Ins.OpenUI(GameUIType.NONE);
        ServerGuild.Instance.getMyGuildCallBack += this.GuildBtnCallBack;
        ServerGuild.Instance.GetMyGuild();
    }
    private void GuildBtnCallBack(bool isinguild)
    {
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
