/*
 * Popup that lists the rewards granted for a quest and animates in and out by scaling its
 * background. Init fills the reward slots from a list of DropCtrl. It works like the quest row's
 * drop display, but the currency groups are spaced 120 apart. Each activation runs OnEnable, which
 * hides ctrl, bounces the background up over 0.3 seconds and then shows ctrl through Invoke.
 * ClickOK hides ctrl, shrinks the background over 0.1 seconds and then deactivates the whole
 * object. The next SetActive(true) therefore replays the opening animation.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUI_Ctrl_QuestAward : MonoBehaviour
{
    public UILabel label_QuestName;

    public UILabel label_Award_Gold;

    public UILabel label_Award_Gems;

    public UILabel label_Award_Trp;

    public UILabel label_Award_Exp;

    public UITexture[] tx_DropItem;

    public UITexture[] tx_DropPet;

    /// <summary>
    /// Content kept hidden while the background tween runs, so it only appears once the popup has
    /// reached full size.
    /// </summary>
    public GameObject ctrl;

    public TweenScale Ts_BG;

    /// <summary>
    /// Clears the slot references. The loop uses tx_DropItem's length for both arrays, so
    /// tx_DropPet must be at least as long.
    /// </summary>
    void OnDestroy()
    {
        for (int i = 0; i < tx_DropItem.Length; i++)
        {
            tx_DropItem[i] = null;
            tx_DropPet[i] = null;
        }
        Ts_BG = null;
    }

    /// <summary>
    /// All slots and currency groups are hidden first, then only the granted rewards are shown. The
    /// quest id is used only to look up the name for the title.
    /// </summary>
    public void Init(List<DropCtrl> drop, string questId)
    {
        for (int i = 0; i < tx_DropItem.Length; i++)
        {
            tx_DropItem[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < tx_DropPet.Length; i++)
        {
            tx_DropPet[i].gameObject.SetActive(false);
        }
        label_Award_Gold.transform.parent.gameObject.SetActive(false);
        label_Award_Gems.transform.parent.gameObject.SetActive(false);
        label_Award_Exp.transform.parent.gameObject.SetActive(false);
        label_Award_Trp.transform.parent.gameObject.SetActive(false);

        label_QuestName.text = ClientQuestData.Instance.GetQuestById(questId).name;

        int itemIndex = 0;
        int otherIndex = 0;
        foreach (DropCtrl d in drop)
        {
            // Here the drop type is already an int and is cast directly. Values with no matching
            // case are skipped.
            switch ((DropType)d.type)
            {
                case DropType.CARD:
                    tx_DropItem[itemIndex].mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(ClientCardData.Instance.dic[d.id].icon);
                    tx_DropItem[itemIndex].gameObject.SetActive(true);

                    tx_DropPet[itemIndex].mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon("Q_Lv" + ClientCardData.Instance.dic[d.id].quality.ToString());
                    tx_DropPet[itemIndex].gameObject.SetActive(true);

                    tx_DropItem[itemIndex].GetComponent<GameUI_Ctrl_Icon>().Init(d.id, DropType.CARD);

                    itemIndex++;
                    break;
                case DropType.EQUIP:
                    tx_DropItem[itemIndex].mainTexture = ClientDropData.Instance.GetDropIcon(d.id, DropType.EQUIP);
                    tx_DropItem[itemIndex].gameObject.SetActive(true);
                    tx_DropItem[itemIndex].GetComponent<GameUI_Ctrl_Icon>().Init(d.id, DropType.EQUIP);
                    itemIndex++;
                    break;
                case DropType.SKILL:
                    tx_DropItem[itemIndex].mainTexture = ClientDropData.Instance.GetDropIcon(d.id, DropType.SKILL);
                    tx_DropItem[itemIndex].gameObject.SetActive(true);
                    tx_DropItem[itemIndex].GetComponent<GameUI_Ctrl_Icon>().Init(d.id, DropType.SKILL);
                    itemIndex++;
                    break;
                case DropType.ITEM:
                    tx_DropItem[itemIndex].mainTexture = ClientDropData.Instance.GetDropIcon(d.id, DropType.ITEM);
                    tx_DropItem[itemIndex].gameObject.SetActive(true);
                    tx_DropItem[itemIndex].GetComponent<GameUI_Ctrl_Icon>().Init(d.id, DropType.ITEM);
                    itemIndex++;
                    break;
                case DropType.EXP:
                    label_Award_Exp.text = "X" + d.count.ToString();
                    label_Award_Exp.gameObject.SetActive(true);
                    // Currency groups sit 120 units apart in list order, so a third currency lands
                    // at x 240.
                    label_Award_Exp.transform.parent.localPosition = new Vector3(otherIndex * 120, 0f, 0f);
                    label_Award_Exp.transform.parent.gameObject.SetActive(true);
                    otherIndex++;
                    break;
                case DropType.GEM:
                    label_Award_Gems.text = "X" + d.count.ToString();
                    label_Award_Gems.gameObject.SetActive(true);
                    label_Award_Gems.transform.parent.localPosition = new Vector3(otherIndex * 120, 0f, 0f);
                    label_Award_Gems.transform.parent.gameObject.SetActive(true);
                    otherIndex++;
                    break;
                case DropType.GOLD:
                    label_Award_Gold.text = "X" + d.count.ToString();
                    label_Award_Gold.gameObject.SetActive(true);
                    label_Award_Gold.transform.parent.localPosition = new Vector3(otherIndex * 120, 0f, 0f);
                    label_Award_Gold.transform.parent.gameObject.SetActive(true);
                    otherIndex++;
                    break;
                case DropType.Trp:
                    label_Award_Trp.text = "X" + d.count.ToString();
                    label_Award_Trp.gameObject.SetActive(true);
                    label_Award_Trp.transform.parent.localPosition = new Vector3(otherIndex * 120, 0f, 0f);
                    label_Award_Trp.transform.parent.gameObject.SetActive(true);
                    otherIndex++;
                    break;
            }
        }
    }

    public void ClickOK()
    {
        HideAwardUI();
    }

    /// <summary>
    /// Runs on every activation, which includes reopening after HIdeAwardUIOver has deactivated the
    /// object.
    /// </summary>
    void OnEnable()
    {
        DisplayAwardUI();
    }

    void DisplayAwardUI()
    {
        ctrl.SetActive(false);

        Ts_BG.from = new Vector3(0.1f, 0.1f, 0.1f);
        Ts_BG.to = Vector3.one;
        Ts_BG.duration = 0.3f;
        Ts_BG.method = UITweener.Method.BounceIn;
        // Reset puts the tween back at its start before Play. Without it, a tween that has already
        // finished would not run again from the 0.1 scale.
        Ts_BG.Reset();
        Ts_BG.Play(true);

        // The delay matches the tween duration, so ctrl appears when the bounce ends. Invoke finds
        // the method by its name string, so renaming DisplayAwardUIOver needs this string changed
        // too.
        Invoke("DisplayAwardUIOver", 0.3f);
    }

    void DisplayAwardUIOver()
    {
        ctrl.SetActive(true);
    }

    void HideAwardUI()
    {
        ctrl.SetActive(false);

        Ts_BG.to = new Vector3(0.1f, 0.1f, 0.1f);
        Ts_BG.from = Vector3.one;
        Ts_BG.duration = 0.1f;
        Ts_BG.method = UITweener.Method.Linear;
        Ts_BG.Reset();
        Ts_BG.Play(true);

        // The string must match the method name exactly, including its spelling "HIdeAwardUIOver".
        // Invoke looks the method up by name.
        Invoke("HIdeAwardUIOver", 0.1f);
    }

    void HIdeAwardUIOver()
    {
        // Deactivating the object, not just ctrl, means the next activation calls OnEnable and
        // replays the opening.
        gameObject.SetActive(false);
    }
}
