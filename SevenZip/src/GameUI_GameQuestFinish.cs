/*
 * Plays a quest-complete sequence, then reveals the quest's drops one by one and closes itself.
 * InitDropUI must be called before the sequence reaches the drop step, because it alone creates
 * tempDropList and stores questId. Start runs BeginScale, which reveals the title, star and line,
 * widens the panel's clip area, and then hands over to YieldDisplayDrop. That coroutine shows each
 * prepared slot, plays the root tweens, reports the quest as finished to GameUI_CallBack and
 * closes the screen. tx_DropItem, tx_DropPet and label_DropName are read with one shared index, so
 * they act as parallel slot arrays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameUI_GameQuestFinish : GameUI
{
    public static GameUI_GameQuestFinish Ins;

    public TweenAlpha Ta_Root;
    public TweenAlpha Ta_Root2;
    public GameObject Ta_Xian;
    public UIPanel panel;
    public GameObject Font_FinishQuest;
    public GameObject star;

    public Transform FlyEndPos;
    public UILabel label_QuestName;
    public UILabel label_Award_Gold;
    public UILabel label_Award_Gems;
    public UILabel label_Award_Trp;
    public UILabel label_Award_Exp;
    
    public UITexture[] tx_DropItem;
    public UITexture[] tx_DropPet;
    public UILabel[] label_DropName;

    public float dropShowTime = 0.5f;
    public float dropFlySpeed = 0.2f;

    private List<GameObject> tempDropList;
    private string questId = string.Empty;

    private void OnDestroy()
    {
        Ta_Root = null;
        Ta_Root2 = null;
        Ta_Xian = null;
        panel = null;
        // The loop bound comes from tx_DropItem alone, so the other two arrays need at least as
        // many entries.
        for (int i = 0; i < tx_DropItem.Length; i++)
        {
            tx_DropItem[i] = null;
            tx_DropPet[i] = null;
            label_DropName[i] = null;
        }
    }

    override public void CloseUI(GameUIType type)
    {
        // This is also the last step of YieldDisplayDrop, so the screen removes itself when the
        // sequence ends.
        UnitCallBack();
        Destroy(gameObject);
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    override public void Init()
    {
        base.Init();
    }

    override public void InitCallBack()
    {
        base.InitCallBack();
    }

    override public void UnitCallBack()
    {
        base.UnitCallBack();
    }

    private void Awake()
    {
        Ins = this;
        Init();
        PlayerUIAnimation();
    }

    private void Start()
    {
        StartCoroutine(BeginScale());
    }

    private IEnumerator BeginScale()
    {
        // The fixed waits before the drops appear total 0.5 + 0.2 + 0.15 + 0.2 = 1.05 seconds,
        // plus however long the clip widening takes.
        yield return new WaitForSeconds(0.5f);
        Font_FinishQuest.SetActive(true);
        star.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        Ta_Xian.SetActive(true);
        yield return new WaitForSeconds(0.15f);

        float _endValue = 640;
        float _beginValue = 1;
        while (_beginValue < _endValue)
        {
            // Lerp clamps its factor to 1, so each step adds 1 + 639 × min(deltaTime × 4, 1). At
            // 60 fps (deltaTime ≈ 0.0167) that is about 43.6, so the width passes 640 after about
            // 15 steps and can overshoot it; a frame of 0.25 s or longer adds 640 in a single
            // step.
            _beginValue += Mathf.Lerp(1, 640f, Time.deltaTime * 4);
            // clipRange is a Vector4 property, so it is copied, its z (the clip width) changed,
            // and the whole value assigned back.
            Vector4 v4 = panel.clipRange;
            v4.z = _beginValue;
            panel.clipRange = v4;
            // Waiting deltaTime seconds resumes roughly one frame later.
            yield return new WaitForSeconds(Time.deltaTime);
        }
        yield return new WaitForSeconds(0.2f);
        // Yielding on the nested coroutine makes BeginScale finish only after the drop display
        // ends.
        yield return StartCoroutine(YieldDisplayDrop());
    }

    /// <summary>
    /// 根据掉落的东西来设置UI位置
    /// </summary>
    /// <param name="drop"></param>
    /// <param name="questId"></param>
    public void InitDropUI(List<DropCtrl> drop,string questId)
    {
        // Recreated on each call, so a second call replaces the previous slot list.
        tempDropList = new List<GameObject>();
        this.questId = questId;
        // Every slot starts hidden; only those filled below are turned back on.
        for (int i = 0; i < tx_DropItem.Length; i++)
        {
            tx_DropItem[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < tx_DropPet.Length; i++)
        {
            tx_DropPet[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < label_DropName.Length; i++)
        {
            label_DropName[i].gameObject.SetActive(false);
        }
        // The four award-label containers are hidden, and nothing in this class shows them again.
        label_Award_Gold.transform.parent.gameObject.SetActive(false);
        label_Award_Gems.transform.parent.gameObject.SetActive(false);
        label_Award_Exp.transform.parent.gameObject.SetActive(false);
        label_Award_Trp.transform.parent.gameObject.SetActive(false);
        // index advances only for drops whose type matches a case, so unknown types take no slot
        // and filled slots stay contiguous; it must stay below the length of the slot arrays.
        int index = 0;
        foreach (var item in drop)
        {
            switch (item.type)
            {
                // Card drops use the card icon, a quality frame named "Q_Lv" plus the quality, and
                // the name from ClientCardData.
                case (int)DropType.CARD:
                    tx_DropItem[index].mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(ClientCardData.Instance.dic[item.id].icon);
                    tx_DropItem[index].gameObject.SetActive(true);
                    tx_DropPet[index].mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon("Q_Lv" + ClientCardData.Instance.dic[item.id].quality);
                    tx_DropPet[index].gameObject.SetActive(true);
                    label_DropName[index].text = ClientCardData.Instance.dic[item.id].name;
                    label_DropName[index].gameObject.SetActive(true);
                    // The slot's parent, not the texture, is what later gets positioned and
                    // activated.
                    tempDropList.Add(tx_DropItem[index].transform.parent.gameObject);
                    index++;
                    break;
                case (int)DropType.EQUIP:
                    tx_DropItem[index].mainTexture = ClientDropData.Instance.GetDropIcon(item.id, DropType.EQUIP);
                    tx_DropItem[index].gameObject.SetActive(true);
                    label_DropName[index].text = ClientEquipment.Instance.dic[item.id].name;
                    label_DropName[index].gameObject.SetActive(true);
                    tempDropList.Add(tx_DropItem[index].transform.parent.gameObject);
                    index++;
                    break;
                case (int)DropType.SKILL:
                    tx_DropItem[index].mainTexture = ClientDropData.Instance.GetDropIcon(item.id, DropType.SKILL);
                    tx_DropItem[index].gameObject.SetActive(true);
                    label_DropName[index].text = ClientSkillData.Instance.dic[item.id].name;
                    label_DropName[index].gameObject.SetActive(true);
                    // Skill drops load a frame named "Q_" plus the quality, size it to its texture
                    // and move it to z = -6.
                    tx_DropPet[index].mainTexture = HxSingleton<HxIO>.Ins.LoadSkill("Q_" + ClientSkillData.Instance.dic[item.id].quality);
                    tx_DropPet[index].MakePixelPerfect();
                    tx_DropPet[index].transform.localPosition = new Vector3(0, 0, -6);
                    tx_DropPet[index].gameObject.SetActive(true);
                    tempDropList.Add(tx_DropItem[index].transform.parent.gameObject);
                    index++;
                    break;
                case (int)DropType.ITEM:
                    tx_DropItem[index].mainTexture = ClientDropData.Instance.GetDropIcon(item.id, DropType.ITEM);
                    tx_DropItem[index].gameObject.SetActive(true);
                    label_DropName[index].text = ClientItemData.Instance.datas[item.id].name;
                    label_DropName[index].gameObject.SetActive(true);
                    tx_DropPet[index].mainTexture = HxSingleton<HxIO>.Ins.LoadItem("bg");
                    tx_DropPet[index].gameObject.SetActive(true);
                    tempDropList.Add(tx_DropItem[index].transform.parent.gameObject);
                    index++;
                    break;
                // EXP, GEM, GOLD and Trp drops show "X" followed by the count instead of a name;
                // GEM and GOLD also get the "bg" frame.
                case (int)DropType.EXP:
                    tx_DropItem[index].mainTexture = ClientDropData.Instance.GetDropIcon(item.id, DropType.EXP);
                    tx_DropItem[index].gameObject.SetActive(true);
                    label_DropName[index].text = "X" + item.count;
                    label_DropName[index].gameObject.SetActive(true);
                    tempDropList.Add(tx_DropItem[index].transform.parent.gameObject);
                    index++;
                    break;
                case (int)DropType.GEM:
                    tx_DropItem[index].mainTexture = ClientDropData.Instance.GetDropIcon(item.id, DropType.GEM);
                    tx_DropItem[index].gameObject.SetActive(true);
                    label_DropName[index].text = "X" + item.count;
                    label_DropName[index].gameObject.SetActive(true);
                    tx_DropPet[index].mainTexture = HxSingleton<HxIO>.Ins.LoadItem("bg");
                    tx_DropPet[index].gameObject.SetActive(true);
                    tempDropList.Add(tx_DropItem[index].transform.parent.gameObject);
                    index++;
                    break;
                case (int)DropType.GOLD:
                    tx_DropItem[index].mainTexture = ClientDropData.Instance.GetDropIcon(item.id, DropType.GOLD);
                    tx_DropItem[index].gameObject.SetActive(true);
                    label_DropName[index].text = "X" + item.count;
                    label_DropName[index].gameObject.SetActive(true);
                    tx_DropPet[index].mainTexture = HxSingleton<HxIO>.Ins.LoadItem("bg");
                    tx_DropPet[index].gameObject.SetActive(true);
                    tempDropList.Add(tx_DropItem[index].transform.parent.gameObject);
                    index++;
                    break;
                case (int)DropType.Trp:
                    tx_DropItem[index].mainTexture = HxSingleton<HxIO>.Ins.LoadItem("Trp");
                    tx_DropItem[index].gameObject.SetActive(true);
                    label_DropName[index].text = "X" + item.count;
                    label_DropName[index].gameObject.SetActive(true);
                    tempDropList.Add(tx_DropItem[index].transform.parent.gameObject);
                    index++;
                    break;
            }
        }

        // Positions are fixed per count; for example, 3 drops sit at x = -100, 0 and 100. A count
        // of 0 or more than 4 matches no case and leaves the slots where they were.
        int max = tempDropList.Count;

        switch (max)
        {
            case 1:
                tempDropList[0].transform.localPosition = Vector3.zero;
                break;
            case 2:
                tempDropList[0].transform.localPosition = new Vector3(-60, 0, 0);
                tempDropList[1].transform.localPosition = new Vector3(60, 0, 0);
                break;
            case 3:
                tempDropList[0].transform.localPosition = new Vector3(-100, 0, 0);
                tempDropList[1].transform.localPosition = new Vector3(0, 0, 0);
                tempDropList[2].transform.localPosition = new Vector3(100, 0, 0);
                break;
            case 4:
                tempDropList[0].transform.localPosition = new Vector3(-155, 0, 0);
                tempDropList[1].transform.localPosition = new Vector3(-50, 0, 0);
                tempDropList[2].transform.localPosition = new Vector3(50, 0, 0);
                tempDropList[3].transform.localPosition = new Vector3(155, 0, 0);
                break;
        }
    }

    /// <summary>
    /// 在场景中实例化对象
    /// </summary>
    /// <param name="ob"></param>
    /// <returns></returns>
    private GameObject InstanceDropIcon(GameObject ob)
    {
        var go_instance = Instantiate(ob) as GameObject;
        go_instance.transform.parent = FlyEndPos.parent;
        go_instance.transform.position = ob.transform.position;
        go_instance.transform.localScale = ob.transform.localScale;
        return go_instance;
    }

    override public void PlayerUIAnimation()
    {
        if (mainBG != null)
        {
            mainBG.Reset();
            mainBG.Play(true);
        }
        // Invoke finds UICtrlShow by its name string, so renaming that method silently stops it
        // being called.
        Invoke("UICtrlShow", ctrlAppearTime);
    }

    override public void UICtrlShow()
    {
        if (uiCtrl != null)
        {
            uiCtrl.SetActive(true);
        }
    }

    private IEnumerator YieldDisplayDrop()
    {
        int i = 0;
        // Slots appear one at a time, 0.2 s apart; with 4 drops that is 0.8 s before the 0.7 s
        // pause.
        while (i < tempDropList.Count)
        {
            tempDropList[i].SetActive(true);
            i++;
            yield return new WaitForSeconds(0.2f);
        }
        yield return new WaitForSeconds(0.7f);
        // Both root tweens play forward together, and the 0.6 s wait lets them run before the
        // quest is reported and the screen closes.
        Ta_Root.Play(true);
        Ta_Root2.Play(true);

        yield return new WaitForSeconds(0.6f);
        // questId is the value stored by InitDropUI.
        GameUI_CallBack.Instance.FinishMainQuest(questId);
        CloseUI(GameUIType.NONE);
    }
}
