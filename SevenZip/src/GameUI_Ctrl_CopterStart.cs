/*
 * Drives the tower start panel. Init copies floor, challenge, energy and rank values from
 * GameCopter.Instance.tower into labels. StartCopterTower begins a run only while challenges
 * remain. Each of the three award methods hides the shared normal title and this panel, then shows
 * a reward view. Each one also points the shared close button's message at GameUI_GameCopter with
 * the function name ShowStartCopterPanel, so closing the reward view reopens the start panel.
 */
using UnityEngine;

public class GameUI_Ctrl_CopterStart : MonoBehaviour
{
    public static GameUI_Ctrl_CopterStart instance;

    public UILabel todayLayerLabel;
    public UILabel energyLabel;
    public UILabel todayChalCountLabel;
    public UILabel rankPosLabel;
    public GameObject rankInfoObj;
    public GameUI_Ctrl_GropManager gropManager;
    public GameUI_Ctrl_TowerChengJiuManager chengJiuManaer;
    void Start()
    {
        
    }

    public void Release()
    {
        // Cleanup is handed to both child managers; neither reference is checked before the call.
        gropManager.Release();
        chengJiuManaer.Release();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void StartCopterTower()
    {
        // With a count of zero or below, a centered confirm dialog shows a localized message and
        // no run starts.
        if (GameCopter.Instance.tower.challengeNum <= 0)
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_130));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            return;
        }
        GameCopter.Instance.StartCopter();
        
    }

    public void Init()
    {
        todayLayerLabel.text = GameCopter.Instance.tower.maxFloor.ToString() + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_131);
        // Shows 3 minus the stored challengeNum; for example, challengeNum 1 displays 2.
        todayChalCountLabel.text = (3 - GameCopter.Instance.tower.challengeNum).ToString();
        energyLabel.text = GameCopter.Instance.tower.energy.ToString();
        rankPosLabel.text = GameCopter.Instance.selfRankPos.ToString();
    }

    public void PaTaAward()
    {
        GameUI_GameCopter.instance.normalTitle.SetActive(false);
        rankInfoObj.SetActive(true);
        gameObject.SetActive(false);
        GameUI_GameCopter.instance.closeBtMsg.target = GameUI_GameCopter.instance.gameObject;
        GameUI_GameCopter.instance.closeBtMsg.functionName = "ShowStartCopterPanel";
    }

    public void RankAward()
    {
        GameUI_GameCopter.instance.normalTitle.SetActive(false);
        gropManager.gameObject.SetActive(true);
        gropManager.SetTitle(0);
        gropManager.SetData(0);
        gameObject.SetActive(false);
        GameUI_GameCopter.instance.closeBtMsg.target = GameUI_GameCopter.instance.gameObject;
        GameUI_GameCopter.instance.closeBtMsg.functionName = "ShowStartCopterPanel";
    }

    public void AchievementAward()
    {
        GameUI_GameCopter.instance.normalTitle.SetActive(false);
        // The achievement view is shown by activating the manager's parent object, while RankAward
        // activates the group manager itself.
        chengJiuManaer.transform.parent.gameObject.SetActive(true);
        chengJiuManaer.SetTitle(0);
        chengJiuManaer.SetDatas(0);
        gameObject.SetActive(false);
        GameUI_GameCopter.instance.closeBtMsg.target = GameUI_GameCopter.instance.gameObject;
        GameUI_GameCopter.instance.closeBtMsg.functionName = "ShowStartCopterPanel";
    }

    private bool IfShowPropertyExchangePanel()
    {
        int[] intArray = GameCopter.Instance.tower.additionalProperties;
        // True only for an array of exactly three entries whose first entry is positive; {2,0,0}
        // gives true, while {0,5,5} or a two-entry array gives false.
        if (intArray.Length == 3 && intArray[0] > 0)
        {
            return true;
        }
        return false;
    }
}
