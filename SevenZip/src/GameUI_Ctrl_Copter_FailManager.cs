/*
 * Handles the failure panel's two buttons: Exit hides the panel and asks GameUI_GameCopter to
 * restore its UI, while NextTime starts another run through GameCopter without hiding this panel.
 */
using UnityEngine;

public class GameUI_Ctrl_Copter_FailManager : MonoBehaviour
{
    public GameObject nextTimeObj;
    public GameObject exitObj;
    public UILabel selfName;
    public UILabel npcName;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnEnable()
    {

    }

    public void Exit()
    {
        gameObject.SetActive(false);
        GameUI_GameCopter.instance.ResumeUIState();
    }

    public void NextTime()
    {
        GameCopter.Instance.StartCopter();
    }
}
