/*
 * Shows a scrolling strip of medal slots and opens the fragment panel for a tapped one. Slot
 * widgets live in parallel arrays; Test rebuilds them at length 8 by scanning child widgets whose
 * parent or grandparent names carry the slot digit at position 4. Init fills slots in the
 * enumeration order of GameMedal.Instance.datas and renames each slot root to slot number +
 * "medal" + key, which ClickMedal parses back. SetMedalTitleBt highlights one slot and, when
 * asked, scrolls the strip and its clip range to it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameUI_Ctrl_MedalMain : MonoBehaviour
{
    public UITexture[] iconTexs;
    public UITexture[] nameTexs;
    public UITexture[] bgTexs;
    public UILabel[] levelLabels;

    public bool flag;
    public Transform tr;
    public UIPanel myPanel;
    void Start()
    {

    }

    /// <summary>
    /// Clears each texture before nulling its array slot; levelLabels and tr are left as they are.
    /// </summary>
    public void Release()
    {
        for (int i = 0; i < iconTexs.Length; i++)
        {
            iconTexs[i].mainTexture = null;
            iconTexs[i] = null;
        }
        for (int i = 0; i < nameTexs.Length; i++)
        {
            nameTexs[i].mainTexture = null;
            nameTexs[i] = null;
        }
        for (int i = 0; i < bgTexs.Length; i++)
        {
            bgTexs[i].mainTexture = null;
            bgTexs[i] = null;
        }
        myPanel = null;
    }

    void Update()
    {
        // flag acts as a one-shot trigger: it is reset before Test runs, so the scan happens once
        // each time it is set.
        if (flag)
        {
            flag = false;
            Test();
        }
    }

    void Test()
    {
        iconTexs = new UITexture[8];
        nameTexs = new UITexture[8];
        bgTexs = new UITexture[8];
        levelLabels = new UILabel[8];

        UITexture[] txs = gameObject.GetComponentsInChildren<UITexture>();

        for (int i = 0; i < txs.Length; i++)
        {
            if (txs[i].transform.parent.gameObject.name.Equals("Icon"))
            {
                // Substring(4, 1) reads one digit, so a grandparent named e.g. Item3 maps to index
                // 3; only a digit from 0 to 7 at position 4 fits the arrays.
                int index = int.Parse(txs[i].transform.parent.parent.gameObject.name.Substring(4, 1));
                iconTexs[index] = txs[i];
            }
            else if (txs[i].transform.parent.gameObject.name.Equals("Name"))
            {
                int index = int.Parse(txs[i].transform.parent.parent.gameObject.name.Substring(4, 1));
                nameTexs[index] = txs[i];
            }
            else if (txs[i].name.Equals("MyTexture"))
            {
                // Background textures are matched by their own name and indexed from their direct
                // parent, one level up from icons and names.
                int index = int.Parse(txs[i].transform.parent.gameObject.name.Substring(4, 1));
                bgTexs[index] = txs[i];
            }
        }

        UILabel[] labels = gameObject.GetComponentsInChildren<UILabel>();

        for (int i = 0; i < labels.Length; i++)
        {
            // Every child UILabel is taken as a level label whose parent carries the slot digit.
            int index = int.Parse(labels[i].transform.parent.gameObject.name.Substring(4, 1));
            levelLabels[index] = labels[i];
        }
    }

    public void Init()
    {
        int i = 0;
        // Slot i follows the dictionary's enumeration order; datas must hold no more entries than
        // the arrays have slots.
        foreach (KeyValuePair<string, GameMedalCtrl> item in GameMedal.Instance.datas)
        {
            string backKey = item.Key;
            GameMedalCtrl gmc = item.Value;
            iconTexs[i].mainTexture = HxSingleton<HxIO>.Ins.LoadMedal(gmc.id, false);
            nameTexs[i].mainTexture = HxSingleton<HxIO>.Ins.LoadMedal("name" + gmc.id, false);
            iconTexs[i].MakePixelPerfect();
            nameTexs[i].MakePixelPerfect();
            levelLabels[i].text = "Lv." + gmc.level;
            // Renames the slot root so ClickMedal can recover both values: slot 2 with key K
            // becomes 2medalK.
            iconTexs[i].transform.parent.parent.gameObject.name = i + "medal" + backKey;
            i++;
        }

        if (GameMedal.Instance.tempClickMedal != null && GameMedal.Instance.tempClickMedal.id != null)
        {
            // The last character of the remembered medal's id is read as a 1-based slot number, so
            // an id ending in 3 highlights slot 2.
            int clickBtIndexTemp = int.Parse(GameMedal.Instance.tempClickMedal.id.Substring(GameMedal.Instance.tempClickMedal.id.Length - 1, 1));
            SetMedalTitleBt(clickBtIndexTemp-1,true);
        } else
        {
            SetMedalTitleBt(0,true);
        }
    }

    public void ClickMedal(GameObject obj)
    {
        // The strip hides itself before the fragment panel for the chosen key is shown.
        gameObject.SetActive(false);
        int clickBtIndex = Int32.Parse(obj.name.Substring(0, 1));
        // For the name 2medalK, the first character gives slot 2, removing medal leaves 2K, and
        // dropping its first character leaves the key K.
        string indexString = obj.name.Replace("medal", string.Empty);
        indexString = indexString.Substring(1, indexString.Length - 1);
        SetMedalTitleBt(clickBtIndex,false);
        GameUI_Medal.Ins.ShowFragmentPanel(indexString);
    }

    private void SetMedalTitleBt(int clickIndex,bool appointPos)
    {
        for (int i = 0; i < bgTexs.Length; i++)
        {
            if (i == clickIndex)
            {
                bgTexs[i].mainTexture = HxSingleton<HxIO>.Ins.LoadOther("MedalChosenBg");
            }
            else
            {
                bgTexs[i].mainTexture = HxSingleton<HxIO>.Ins.LoadOther("MedalBg");
            }
        }

        // Scrolls the chosen slot into view: slots 0 and 1 use x 5, slots 2 to 5 use -467, and
        // slots above 5 shift 118 per slot from 5, so slot 6 gives -467 and slot 7 gives -585.
        if (appointPos)
        {
            if (clickIndex < 2)
            {
                tr.localPosition = new Vector3(5f, tr.localPosition.y, tr.localPosition.z);
            }
            else if (clickIndex > 5)
            {
                tr.localPosition = new Vector3(5f - ((clickIndex - 2) * 118), tr.localPosition.y, tr.localPosition.z);
            } else
            {
                tr.localPosition = new Vector3(-467f, tr.localPosition.y, tr.localPosition.z);
            }
            // The clip center's x is set to the content's absolute offset plus 8, so an x of -467
            // gives 475.
            myPanel.clipRange = new Vector4(Mathf.Abs(tr.localPosition.x) + 8, myPanel.clipRange.y, myPanel.clipRange.z, myPanel.clipRange.w);
        }
    }
}
