/*
 * Shows up to six team pets in their slots and turns a click on a slot into a ClickResult. Init
 * copies each open team's card into the matching slot and hides the rest; ClickOne reads the slot
 * index from the clicked object's name and reports that slot's state, card and position.
 */
using System;
using UnityEngine;

public class GameUI_Ctrl_Copter_PetManager : MonoBehaviour
{
    public GameUI_Ctrl_Copter_PetInfo[] pets;

    private ClickResult result = null;

    //初始化函数
    public void Init()
    {
        GameTeamCtrl[] teams = GameCopter.Instance.teams;
        // The loop is fixed at six, so both teams and pets must hold at least six entries.
        for (int i = 0; i < 6; i++)
        {
            GameTeamCtrl team = teams[i];
            if (teams[i] != null && teams[i].open)
            {
                pets[i].Init(teams[i].card);
            }
            else
            {
                pets[i].Hide();
            }
        }
    }

    //点击一个精灵,返回处理结果
    public ClickResult ClickOne(GameObject obj)
    {
        result = new ClickResult();
        if (GameUI_MainManager.uiManager.beLock == true)
        {
            return null;
        }

        // A name such as "Pet3" gives slot 3; if the rest of the name is not an integer, int.Parse
        // throws.
        string idstring = obj.name.Replace("Pet", string.Empty);
        int petId = int.Parse(idstring);
        switch (pets[petId].state)
        {
            case UITeamState.FREE:
                result.state = UITeamState.FREE;
                result.index = petId;
                break;
            case UITeamState.FULL:
                result.state = UITeamState.FULL;
                result.position = pets[petId].gameObject.transform.position;
                result.card = pets[petId].card;
                result.index = petId;
                break;
            case UITeamState.CLOSE:
                result.state = UITeamState.CLOSE;
                break;
        }
        return result;
    }

   
}
