/*
 * Keeps a static Instance for steering the player toward a destination through PlayerMoveCtrl's
 * NavMeshAgent. While isTrace is set, Update copies lookatRoot's local position onto this
 * transform every frame and keeps the run mode on. When it is not set, the copy goes the other
 * way. Arrival is detected in OnTriggerStay, which ends the trace and reports navTaskID to
 * GameUI_CallBack. StopNowNav cancels a trace and clears QuestNavCtrl's static quest navigation
 * fields.
 */
using UnityEngine;

public class PlayerNav : MonoBehaviour {

    public static PlayerNav Instance;
    public NavMeshAgent agent;
    public Transform lookatRoot;

    public Transform point;
    public GameObject Label_Nav;

    public bool isTrace;
    private Vector3 targetPos;
    private string navTaskID = string.Empty;

    void Awake() {
        Instance = this;
    }

    void OnEnable()
    {
        // Enabling the object again always drops any trace that was in progress.
        isTrace = false;
    }

    void Update() {
        if (isTrace) {
            transform.localPosition = lookatRoot.localPosition;
            PlayerMoveCtrl.instance.SetMoveTypeRun();
        } else {
            lookatRoot.localPosition = transform.localPosition;
        }
    }

    public void SetDestination(Vector3 target, string navTaskid, bool istrace) {
        targetPos = target;

        // The path goes to the player's agent even when istrace is false. Only the label and
        // arrival handling depend on isTrace.
        PlayerMoveCtrl.instance.PlayerAgent.SetDestination(target);
        isTrace = istrace;
        if (istrace) {
            DisplayLabelNav();
        } else {
            HideLabelNav();
        }
        navTaskID = navTaskid;
        PlayerMoveCtrl.instance.SetMoveTypeRun();
    }

    public void StopNowNav() {
        // Does nothing unless a trace is running, so a plain non-traced move is not stopped here.
        if (isTrace) {
            isTrace = false;
            HideLabelNav();
            PlayerMoveCtrl.instance.PlayerAgent.ResetPath();
            PlayerMoveCtrl.instance.SetMoveTypeIdle();
            QuestNavCtrl.isNavGuanQia = false;
            QuestNavCtrl.NavQuestName = string.Empty;
            QuestNavCtrl.FindClearBattle = false;
            QuestNavCtrl.findClearFieldId = string.Empty;
        }
    }

    void OnTriggerStay(Collider obj) {

        // Unity's Vector3 == counts vectors as equal when they are within a tiny tolerance, so the
        // collider must sit essentially on targetPos.
        if (isTrace && obj.transform.position == targetPos) {
            isTrace = false;
            HideLabelNav();
            PlayerMoveCtrl.instance.PlayerAgent.ResetPath();

            // An empty navTaskID means the move was not tied to a task, so nothing is reported.
            if (!navTaskID.Equals(string.Empty)) {
                GameUI_CallBack.Instance.FinishCityNav(navTaskID);
            }
        }
    }

    private void DisplayLabelNav() {
        if (!Label_Nav.activeSelf) {
            Label_Nav.SetActive(true);
        }

        // The quest UI may not exist. Its guidance effect is turned off while the label shows and
        // back on when the label hides.
        if (MainQuestUICtrl.instance != null)
        {
            MainQuestUICtrl.instance.CloseAndOpenNoobEff(false);
        }
    }

    private void HideLabelNav() {
        if (Label_Nav.activeSelf) {
            Label_Nav.SetActive(false);
        }

        if (MainQuestUICtrl.instance != null)
        {
            MainQuestUICtrl.instance.CloseAndOpenNoobEff(true);
        }
    }
}
