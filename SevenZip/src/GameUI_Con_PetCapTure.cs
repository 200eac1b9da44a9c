/*
 * Listens for the capture-field result from ServerPetCaptrue. When the result panel is confirmed,
 * it opens the tame UI on result 1 and this capture UI otherwise.
 */
using UnityEngine;

public class GameUI_Con_PetCapTure : GameUIConbase
{

    public static GameUI_Con_PetCapTure Ins;
    public string petInsID=string.Empty;
    void Awake()
    {
        Ins = this;
        // Paired with the removal in OnDestroy so the server singleton keeps no handler for a
        // destroyed holder.
        ServerPetCaptrue.Instance.serverCaptrueFieldOverCallBack += HandleserverCaptrueFieldOverCallBack;
    }
    int FightResult=0;
    void HandleserverCaptrueFieldOverCallBack(int result, string petID)
    {     
        FightResult = result;
        petInsID = petID;
    }
    void OnDestroy()
    {
        ServerPetCaptrue.Instance.serverCaptrueFieldOverCallBack -= HandleserverCaptrueFieldOverCallBack;
    }
    //====战斗结果面板点OK了，要回走
    public void DoCaptrueComeBack()
    {
        if (FightResult == 1)
        {             
             GameUI_Con_PetTame.Ins.InstanceUIObj();
        }
        else
        {
            Ins.InstanceUIObj();
        }
    }
   
}
