/*
 * After a fight, reopens a lobby screen chosen by GameFailure.Ins.clickIndex. RegisterCallBack
 * subscribes to the fight-comeback callback. The handler unsubscribes itself first, so it has to
 * be registered again before each fight, then closes all UI and opens the matching view.
 */
using UnityEngine;

public class LobbySceneObserver : MonoBehaviour
{
    public static LobbySceneObserver Ins;

    public bool isClicked;

    public FightEnhanceType type;

    void Awake()
    {
        Ins = this;
    }

    // Use this for initialization
    void Start()
    {

    }

    public void SetFightEnhanceType(FightEnhanceType type)
    {
        this.type = type;
    }

    public void RegisterCallBack()
    {
        GameUI_CallBack.Instance.fightComeBackCallBack += HandlefightComeBackCallBack;
    }

    private void HandlefightComeBackCallBack()
    {
        GameUI_CallBack.Instance.fightComeBackCallBack -= HandlefightComeBackCallBack;
        GameUI_MainManager.CloseAllUI();
        // Index 1 opens pet training and index 2 team change; 0 and 3 to 5 open the team view. Any
        // other value leaves every UI closed.
        switch (GameFailure.Ins.clickIndex)
        {
            case 1:
                GameUI_Con_Pet_Train.Ins.InstanceUIObj();
                GameUI_MainManager.uiManager.mainMenuUIType = GameUIType.Game_Cultivate_PetEducate;
                break;
            case 2:
                GameUI_Con_TeamChange.Ins.InstanceUIObj();
                GameUI_MainManager.uiManager.mainMenuUIType = GameUIType.MainMenu_Team;
                break;
            case 0:
            case 3:
            case 4:
            case 5:
                GameUI_Con_Team.Ins.InstanceUIObj();
                GameUI_MainManager.uiManager.mainMenuUIType = GameUIType.MainMenu_Team;
                break;
        }

    } // end method
}
