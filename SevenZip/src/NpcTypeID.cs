/*
 * Shows a speech bubble over an NPC when Clicked is called. A random line is picked and the bubble
 * scales in; LateUpdate scales it back out after DisplayTime seconds.
 */
using UnityEngine;
using System;

public class NpcTypeID : MonoBehaviour
{
    public npcID id;

    public string[] npcDialogueID;

    public bool isNpc = true;

    public TweenScale Ts_Dialogue;

    public UILabel DialogueContent;

    public float DisplayTime = 5;
    /// <summary>
    /// Index of the last line shown, or -1 before any click.
    /// </summary>
    private int CurrentIndex = -1;
    private float nowTime;

    private bool isDisplay;

    private void DisplayDialogue()
    {
        Ts_Dialogue.gameObject.SetActive(true);

        Ts_Dialogue.Reset();
        Ts_Dialogue.from = new Vector3(0.1f, 0.1f, 0.1f);
        Ts_Dialogue.to = new Vector3(2f, 2f, 2f);
        Ts_Dialogue.method = UITweener.Method.BounceIn;
        Ts_Dialogue.duration = 0.5f;
        Ts_Dialogue.Play(true);
    }

    private void HideDialogue()
    {
        Ts_Dialogue.Reset();
        Ts_Dialogue.from = new Vector3(2f, 2f, 2f);
        Ts_Dialogue.to = new Vector3(0.1f, 0.1f, 0.1f);
        Ts_Dialogue.method = UITweener.Method.Linear;
        Ts_Dialogue.duration = 0.2f;
        Ts_Dialogue.Play(true);
    }

    /// <summary>
    /// Deactivates the bubble only while nothing is displayed, so a line shown after the hide began
    /// stays visible.
    /// </summary>
    void HideOver()
    {
        if (!isDisplay)
        {
            Ts_Dialogue.gameObject.SetActive(false);
        }
    }

    private bool RandomDialogueId()
    {
        int index = UnityEngine.Random.Range(0, 4);
        // Range(0, 4) yields 0 to 3. Rolling the same index as last time returns false, so that
        // click shows nothing.
        if (index == CurrentIndex)
        {
            return false;
        }
        else
        {
            CurrentIndex = index;
            return true;
        }
    }

    private void SetDialogueContent()
    {
        //npcID_100/101/102/103
        //最后3个数字是语言表ID
        String content = Enum.GetName(typeof(npcID), id);
        // For example, index 2 gives the enum name followed by _102. The first dialog entry for
        // that key is used.
        content += "_" + (100 + CurrentIndex);
        String dialogueContent = ClientDialogData.Instance.GetDialogById(content)[0].info;
        DialogueContent.text = dialogueContent;
    }

    public void Clicked()
    {
        //查看是否是引导NPC,是的话不接受点击响应
        bool curDialogueNpcId = MainQuestUICtrl.instance.CheckDialogueNpcId(Enum.GetName(typeof(npcID), id));
        if (curDialogueNpcId) return;

        if (!isNpc)
        {
            return;
        }
        // Clicks within one second of showing a line are ignored.
        if (isDisplay && Time.time - nowTime <= 1)
        { return; }
        bool rand = RandomDialogueId();

        if (!rand)
        {
            return;
        }
        SetDialogueContent();
        isDisplay = true;
        nowTime = Time.time;
        DisplayDialogue();
    }

    void Start()
    {
        if (isNpc)
        {
            Ts_Dialogue.gameObject.SetActive(false);
        }
    }

    void LateUpdate()
    {
        // isDisplay is cleared right after the hide tween starts, so each shown line is hidden
        // only once.
        if (isNpc && isDisplay && Time.time - nowTime >= DisplayTime)
        {
            HideDialogue();
            isDisplay = false;
        }
    }
}
