/*
 * Plays a one-time wake-up intro once a board closes. Awake hooks Begin to GameUI_CallBack's
 * close-board event. Begin loads dialog "Kc1004", shows its first line and the NPC name, and fades
 * in the wake-up text. One second later, BeginOver hides the text and starts the eyelid tweens.
 * ClickDialgoue steps through the lines and closes the UI after the last one.
 */
using UnityEngine;

public class GameUI_FirstWakeUp : GameUI
{
    public static GameUI_FirstWakeUp Ins;
    public GameObject font_WakeUp;
    public TweenPosition tp_Up;
    public TweenPosition tp_Down;
    public TweenPosition tp_UpRoot;
    public TweenPosition tp_DownRoot;
    public TweenScale ts_Up;
    public TweenScale ts_Down;
    public UILabel label_Info;
    public UILabel label_NpcName;
    public TweenPosition tp_Dialogue;
    public GameObject box_Collider;
    public GameObject npcPic;

    /// <summary>
    /// Lines for the fixed dialog id. dialogueIndex starts at 0, so Begin shows the first line.
    /// </summary>
    ClientDialogCtrl[] dialogue;
    int dialogueIndex;

    void Awake()
    {
        Ins = this;

        // The NPC picture is shown only when PELTERIA_Helper.GetKeyLock returns true.
        npcPic.SetActive(PELTERIA_Helper.GetKeyLock());

        GameUI_CallBack.Instance.closeBoardCallBack += Begin;
    }

    public void Begin()
    {
        // Unhooks itself first, so Begin runs once per instance even if the board closes again.
        GameUI_CallBack.Instance.closeBoardCallBack -= Begin;
        dialogue = ClientDialogData.Instance.GetDialogById("Kc1004");
        label_Info.text = dialogue[dialogueIndex].info;
        label_NpcName.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10121);
        font_WakeUp.GetComponent<TweenAlpha>().Play(true);
        // Invoke uses the method name as a string, so renaming BeginOver stops the call without a
        // compile error.
        Invoke("BeginOver", 1.0f);
    }
    void BeginOver()
    {
        font_WakeUp.SetActive(false);
        OpenEyes();
    }

    void OpenEyes()
    {
        tp_Up.Play(true);
        tp_Down.Play(true);
    }
    void OpenEyesOver()
    {
        tp_UpRoot.Play(true);
        tp_DownRoot.Play(true);
        ts_Up.Play(true);
        ts_Down.Play(true);
    }
    void CloseBoxCollider()
    {
        box_Collider.SetActive(false);
    }

    void ClickDialgoue()
    {
        dialogueIndex++;
        if (dialogueIndex >= dialogue.Length)
        {
            CloseUI(GameUIType.NONE);
            return;
        }
        label_Info.text = dialogue[dialogueIndex].info;
        // Reset before Play restarts the slide-in for every new line.
        tp_Dialogue.Reset();
        tp_Dialogue.Play(true);
    }

    public override void CloseUI(GameUIType type)
    {
        base.CloseUI(type);
        Destroy(gameObject);
    }
}
