/*
 * Runs an ordered sequence of guidance steps held in List_Steps, with CurrentStep as the index of
 * the active one. Setting up a step turns on the shared grey background and the step's object,
 * then shows or hides the dialogue through the NoobGuidanceCtrl singleton. When the step wants a
 * clickable button, it has the singleton copy the button and places the step's jiantou next to
 * that copy. Advancing tears the current step down first: it hides the dialogue, destroys the
 * copied button and deactivates the step. Only then does it move the index and set up the new
 * step. BreakGuidance puts the index back to 0 so a later BeginNoobGuidance starts over.
 */
using UnityEngine;
using System.Collections.Generic;

public class NoobGuidanceChildCtrl : MonoBehaviour
{
    public List<NoobGuidanceChildStepCtrl> List_Steps;
    public int CurrentStep;

    /// <summary>
    /// 开始新手引导
    /// </summary>
    public void BeginNoobGuidance()
    {
        // Starts from whatever CurrentStep already holds, which is 0 by default or after
        // BreakGuidance.
        SetUpNowGuidanceStep();
    }

    private void SetUpNowGuidanceStep()
    {
        // The grey background is switched on here but never switched off in this class.
        NoobGuidanceCtrl.Instance.BG_hui.SetActive(true);

        List_Steps[CurrentStep].gameObject.SetActive(true);
        if (List_Steps[CurrentStep].isDialogueShow)
        {
            NoobGuidanceCtrl.Instance.InitDialogue(List_Steps[CurrentStep].DialogueId, List_Steps[CurrentStep].DialoguePos.transform.localPosition, List_Steps[CurrentStep].isBtBreakShow);
        }
        else
        {
            NoobGuidanceCtrl.Instance.HideDialogue();
        }
        if (List_Steps[CurrentStep].isClickBtShow)
        {
            NoobGuidanceCtrl.Instance.CopyBtFun3DCamera(List_Steps[CurrentStep].Bt_Name, List_Steps[CurrentStep].ClickBtMessage);

            JianTouDir dir = List_Steps[CurrentStep].dir;

            // CurrentCopyBt is the copy made by CopyBtFun3DCamera just above, and its local
            // position anchors the arrow below.
            if(NoobGuidanceCtrl.Instance.CurrentCopyBt == null)
            {
                Debug.LogError("copy BT is NULL");
            }

            // For example, with dir right, the copy at (200,50,0) and jiantouOffset (0,10,0), the
            // arrow lands at (300,60,0). A dir not listed here keeps a zero offset.
            Vector3 JiantouOffet = Vector3.zero;
            switch (dir)
            {
                case JianTouDir.left:
                    {
                        JiantouOffet = new Vector3(-100, 0, 0);
                    }
                    break;
                case JianTouDir.right:
                    {
                        JiantouOffet = new Vector3(100, 0, 0);
                    }
                    break;
                case JianTouDir.bottom:
                    {
                        JiantouOffet = new Vector3(0, -100, 0);
                    }
                    break;
                case JianTouDir.up:
                    {
                        JiantouOffet = new Vector3(0, 100, 0);
                    }
                    break;
            }

            List_Steps[CurrentStep].jiantou.transform.localPosition = NoobGuidanceCtrl.Instance.CurrentCopyBt.transform.localPosition + JiantouOffet + List_Steps[CurrentStep].jiantouOffset;
        }
        else
        {
            
        }
    }

    public void HideCurrentStepRoot()
    {
        List_Steps[CurrentStep].gameObject.SetActive(false);
    }
    public void HideAllStep()
    {
        for (int i = 0; i < List_Steps.Count; i++)
        {
            // Only active steps are switched off, so already hidden ones are left untouched.
            if(List_Steps[i].gameObject.activeSelf)
            {
                List_Steps[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 下一步引导
    /// </summary>
    /// <returns>如果还有下一步引导，true</returns>
    public bool NextGuidanceStep()
    {
        NoobGuidanceCtrl.Instance.HideDialogue();
        NoobGuidanceCtrl.Instance.DestroyCurrentCopyBt();
        List_Steps[CurrentStep].gameObject.SetActive(false);

        // On the last step this returns false, leaves CurrentStep unchanged and leaves that step
        // hidden.
        if (CurrentStep + 1 < List_Steps.Count)
        {
            CurrentStep++;
            SetUpNowGuidanceStep();
            return true;
        }

        return false;
    }

    public bool ADDGuiDanceStep(int step)
    {
        NoobGuidanceCtrl.Instance.HideDialogue();
        NoobGuidanceCtrl.Instance.DestroyCurrentCopyBt();
        List_Steps[CurrentStep].gameObject.SetActive(false);

        // This jumps forward by step instead of one. With 5 steps, CurrentStep 2 and step 3, the
        // sum 5 is not below 5, so nothing is set up and false is returned.
        if (CurrentStep + step < List_Steps.Count)
        {
            CurrentStep+=step;
            SetUpNowGuidanceStep();
            return true;
        }

        return false;
    }

    /// <summary>
    /// 中断引导，将当前步骤归零
    /// </summary>
    public void BreakGuidance()
    {
        // This hides only the current step's object. The dialogue and any copied button are left
        // as they are.
        HideCurrentStepRoot();
        CurrentStep = 0;
    }
}
