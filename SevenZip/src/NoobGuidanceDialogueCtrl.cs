/*
 * Shows a step-by-step guidance dialogue. InitDialogue loads the lines for an id and shows the
 * first one at once, and GoNextDialogue steps through the rest. Each line has "#" replaced with
 * the player's name, and the next-step button shows only while another line follows. BeginSpeaking
 * reveals text in chunks and then updates the button.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class NoobGuidanceDialogueCtrl : MonoBehaviour
{
    public GameObject DialogueRoot;
    public UILabel DialogueContent, NpcName;
    public GameObject Bt_NextStap, Bt_Break;
    List<ClientDialogCtrl> List_Dialogs;
    int DialogueIndex = 0;

    float SpeakSpeed = 0.1f;
    bool isSpeaking = false;
    int addStep = 4;
    
    /// <summary>
    /// 打开对话框
    /// </summary>
    /// <param name="dialogueId">对话ID</param>
    /// <param name="locPos">本地位置</param>
    public void InitDialogue(string dialogueId, Vector3 locPos, bool isShowBreakBt)
    {
        DialogueRoot.transform.localPosition = locPos;
        DialogueRoot.SetActive(true);
        Bt_NextStap.SetActive(false);
        
        Bt_Break.SetActive(isShowBreakBt);

        // The dialogue id must yield at least one line, because index 0 is read right after.
        List_Dialogs = new List<ClientDialogCtrl>(ClientDialogData.Instance.GetDialogById(dialogueId));
        DialogueIndex = 0;

        SetUpDialogueContent();
        DialogueContent.text = List_Dialogs[DialogueIndex].info;

        DoNextDialogueEnter();
    }

    public void SetUpDialogueContent()
    {
        NpcName.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10121);
        // Every "#" becomes the player's name, and the replaced text is written back into the list
        // entry, so later reads see it already filled in.
        if (List_Dialogs[DialogueIndex].info.IndexOf("#") >= 0)
        {
            List_Dialogs[DialogueIndex].info = List_Dialogs[DialogueIndex].info.Replace("#", GamePlayer.Instance.data.playerName);
        }
    }

    System.Collections.IEnumerator BeginSpeaking(string text)
    {
        int lastIndex = 0;
        while (lastIndex < text.Length)
        {
            // Reveals addStep (4) more characters per SpeakSpeed (0.1 s), clamped to the length: a
            // 10-character line shows 4, then 8, then 10.
            lastIndex += addStep;
            if (lastIndex > text.Length) lastIndex = text.Length;
            DialogueContent.text = text.Substring(0, lastIndex);
            isSpeaking = true;
            yield return new WaitForSeconds(SpeakSpeed);
        }
        isSpeaking = false;
        DoNextDialogueEnter();
    }

    public void DoNextDialogueEnter()
    {
        // On the last line DialogueIndex + 1 equals Count, so the button stays hidden.
        if (DialogueIndex + 1 >= List_Dialogs.Count)
        {
            Bt_NextStap.SetActive(false);
        }
        else
        {
            Bt_NextStap.SetActive(true);
        }
    }

    /// <summary>
    /// 清除对话框
    /// </summary>
    public void DialogueClear()
    {
        DialogueRoot.SetActive(false);
        Bt_NextStap.SetActive(false);
    }

    /// <summary>
    /// 去下一步对话
    /// </summary>
    public void GoNextDialogue()
    {
        Bt_NextStap.SetActive(false);
        DialogueIndex++;
        // Past the last line nothing changes except the button, which stays hidden.
        if (DialogueIndex < List_Dialogs.Count)
        {
            SetUpDialogueContent();
            DialogueContent.text = List_Dialogs[DialogueIndex].info;
            DoNextDialogueEnter();
        }
    }

    public void DialogueBreakClick()
    {
        NoobGuidanceCtrl.Instance.BreakNoobGuidance();
    }
}
