/*
 * Sets Ins on Awake so the rank UI can be opened through it.
 */
using UnityEngine;

public class GameUI_Con_Rank : GameUIConbase
{

    public static GameUI_Con_Rank Ins;
    void Awake()
    {
        Ins = this;
    }
    public void RegisterCloseOtherPlayerZhenRongCallBack()
    {
    }

    void ins_gameOtherTeamCloseCallBack()
    {
    }
}
