/*
 * Runs an eight-card flip reward. InitEightAwardNew puts the rewards already taken, from
 * ServerEight.Instance.freshmanBonusList, into their slots and deals the remaining configured
 * open8Award ids at random onto the other slots, recording those slots in emptyIndexs. A screen
 * click turns the untaken cards face down and gathers them at middlePos. A coroutine then swings
 * up to three of them left and right before sending each back to its slot, which opens the card
 * colliders. Clicking a card asks GameEight for the award, and its callback flips that card to the
 * server drop. The finished flip shows the drop details, and HideDetail reveals the rest.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameUI_Ctrl_EightAwardManager : MonoBehaviour
{

    /// <summary>
    /// Set in Awake, so it points to the most recently awoken manager.
    /// </summary>
    public static GameUI_Ctrl_EightAwardManager instance;

    public TweenRotation[] rotations;

    public TweenPositionEx[] positions;

    public UITexture[] itemTexs;

    public UITexture dropIconTex;

    public UISprite dropBgSprite;

    public Transform leftPos;

    public Transform middlePos;

    public Transform rightPos;

    public Transform[] itemPoses;

    public BoxCollider[] colliders;

    public BoxCollider screenCollider;

    public BoxCollider refreshCollider;

    /// <summary>
    /// 提示信息
    /// </summary>
    public UILabel screenInfoLabel;

    public UILabel dropCountLabel;

    public UILabel[] countLabels;

    public GameObject[] hasGetTexObjs;

    public GameObject afterOpenObj;

    public GameObject refreshObj;

    /// <summary>
    /// 连续两天的时候显示此获得的标签
    /// </summary>
    public GameObject twoDayAwardObj;

    /// <summary>
    /// 已经获得了的时候的标签
    /// </summary>
    public GameObject hasGetObj;
    /// <summary>
    /// Lets the shuffle coroutine start once per round even though every card's move to the middle
    /// fires the callback; ClearData resets it.
    /// </summary>
    bool hasRefresh;

    public bool test;


    /// <summary>
    /// 当前模拟的再次翻牌缺少的值
    /// </summary>
    List<string> hasNotGetDropIds;

    /// <summary>
    /// Zero-based slots whose card is not yet taken this round. The turn-down, shuffle, click check
    /// and final reveal only touch these slots.
    /// </summary>
    List<int> emptyIndexs = new List<int>();
    /// <summary>
    /// One-based slot number set by the award callback and read by OnClickCardFinished. ClickACard
    /// declares a local of the same name and leaves this field unchanged.
    /// </summary>
    int clickIndex;

    void Awake()
    {
        instance = this;
    }
    /// <summary>
    /// Init runs on every enable, so reopening the panel deals the cards again.
    /// </summary>
    void OnEnable()
    {
        Init();
    }

    void OnDisable()
    {

    }

    public void Release()
    {
        GameTools.ReleaseUI(itemTexs);
        GameTools.ReleaseUI(hasGetTexObjs);
        dropIconTex = null;
        dropBgSprite = null;
    }
    /// <summary>
    /// 清理数据
    /// </summary>
    public void ClearData()
    {
        // Stops every rotation and position tween, closes the card and screen colliders, and
        // resets the shuffle flag and the empty-slot list.
        hasRefresh = false;
        emptyIndexs.Clear();

        for (int i = 0; i < rotations.Length; i++)
        {
            rotations[i].enabled = false;
        }
        for (int i = 0; i < positions.Length; i++)
        {
            positions[i].enabled = false;
        }
        OpenBoxCollider(false);
        screenCollider.enabled = false;
    }

    void Update()
    {
        if (test)
        {
            test = false;

        }
    }
    public void Init()
    {
        afterOpenObj.SetActive(false);
        InitEightAwardNew();
    }

    public void InitEightAwardHasGet()
    {

        OpenBoxCollider(false);
        screenInfoLabel.gameObject.SetActive(true);
    }

    /// <summary>
    /// 开启新牌的情况下
    /// </summary>
    public void InitEightAwardNew()
    {
        OpenBoxCollider(false);
        screenCollider.enabled = false;
        screenInfoLabel.gameObject.SetActive(false);

        List<EightDayCtrl> items = ServerEight.Instance.freshmanBonusList;
        bool[] hasAwards = new bool[rotations.Length];
        List<string> openAwardsIds = new List<string>();
        hasNotGetDropIds = new List<string>();
        // Counts cards still to deal. It starts at the number of rotations and drops once per
        // taken reward and once per dealt card.
        int needCreateCount = rotations.Length;
        for (int i = 0; i < rotations.Length; i++)
        {
            hasAwards[i] = false;
            // Both lists start as copies of the configured award ids, one per card slot, so
            // open8Award must hold at least as many ids as there are rotations.
            openAwardsIds.Add(ClientBaseConfig.Instance.data.open8Award[i]);
            hasNotGetDropIds.Add(ClientBaseConfig.Instance.data.open8Award[i]);
        }

        #region 初始化八张表当前翻开的牌
        // Server positions are one-based, so position 3 fills array slot 2. Removing each taken
        // reward's flag from both lists leaves only ids still to deal.
        for (int i = 0; i < items.Count; i++)
        {
            EightDayCtrl ctrl = items[i];
            int index = ctrl.position;
            string flag = ctrl.flag;
            hasGetTexObjs[index - 1].SetActive(true);
            itemTexs[index - 1].gameObject.SetActive(true);
            itemTexs[index - 1].mainTexture = ClientDropData.Instance.GetDropIcon(flag)[0];
            countLabels[index - 1].text = "X" + ClientDropData.Instance.GetDropCount(flag);
            hasAwards[index - 1] = true;
            needCreateCount--;
            openAwardsIds.Remove(flag);
            hasNotGetDropIds.Remove(flag);
        }
        #endregion

        #region 初始化翻牌

        for (int i = 0; i < rotations.Length; i++)
        {
            if (!hasAwards[i])
            {
                hasGetTexObjs[i].SetActive(false);
                // With 5 ids left the call is Range(0, 4); Unity's integer Random.Range excludes
                // its maximum, so an index from 0 to 3 is drawn. The drawn id names the card
                // object and is then removed so it is not dealt twice.
                int newIndex = UnityEngine.Random.Range(0, needCreateCount - 1);

                itemTexs[i].mainTexture = ClientDropData.Instance.GetDropIcon(openAwardsIds[newIndex])[0];
                itemTexs[i].gameObject.name = openAwardsIds[newIndex];
                countLabels[i].text = "X" + ClientDropData.Instance.GetDropCount(openAwardsIds[newIndex]);
                openAwardsIds.Remove(openAwardsIds[newIndex]);
                emptyIndexs.Add(i);
                needCreateCount--;
            }
            // Every card, taken or not, plays its rotation tween when the round starts.
            rotations[i].enabled = true;
            rotations[i].Play(true);
        }
        #endregion

        screenCollider.enabled = true;
        screenInfoLabel.gameObject.SetActive(true);

        // When today's award is already taken or all eight rewards are collected, the refresh
        // object is shown and its collider is turned off.
        if (ServerEight.Instance.ifTodayHasAward || ServerEight.Instance.freshmanBonusList.Count == 8)
        {
            refreshObj.SetActive(true);
            refreshCollider.enabled = false;
        }
        else
        {
            refreshObj.SetActive(false);
            refreshCollider.enabled = true;
        }
    }

    /// <summary>
    /// Turns each untaken card from 180 back to 0 degrees. Each finished turn chains
    /// OnRotationPangFinished, which moves that card to middlePos.
    /// </summary>
    public void ClickScreenToView()
    {
        refreshObj.SetActive(true);
        screenCollider.enabled = true;
        refreshCollider.enabled = false;
        if (emptyIndexs.Count > 0)
        {
            foreach (int index in emptyIndexs)
            {
                TweenRotation rotation = rotations[index];
                rotation.from = new Vector3(0, 180, 0);
                rotation.to = new Vector3(0, 0, 0);
                rotation.Reset();
                rotation.enabled = true;
                rotation.onFinished = OnRotationPangFinished;
                rotation.Play(true);
            }
        }
    }
    /// <summary>
    /// Pairs emptyIndexs[i] with hasNotGetDropIds[i] by position, so each revealed face depends on
    /// the order of both lists. It flips every remaining card to 180 degrees with no finish
    /// callback.
    /// </summary>
    public void OpenLeftCards()
    {
        if (emptyIndexs.Count > 0)
        {
            for (int i = 0; i < emptyIndexs.Count; i++)
            {
                int index = emptyIndexs[i];

                itemTexs[index].mainTexture = ClientDropData.Instance.GetDropIcon(hasNotGetDropIds[i])[0];
                countLabels[index].text = "X" + ClientDropData.Instance.GetDropCount(hasNotGetDropIds[i]);
                hasGetTexObjs[index].gameObject.SetActive(false);
                TweenRotation rotation = rotations[index];
                rotation.from = new Vector3(0, 0, 0);
                rotation.to = new Vector3(0, 180, 0);
                rotation.onFinished = null;
                rotation.Reset();
                rotation.enabled = true;
                rotation.Play(true);
            }
        }
    }

    /// <summary>
    /// Moves the turned card from where it stands to middlePos over 0.5 seconds, with mid at the
    /// halfway point.
    /// </summary>
    void OnRotationPangFinished(UITweener tween)
    {

        TweenPositionEx pos = tween.gameObject.GetComponent<TweenPositionEx>();
        pos.from = pos.transform.localPosition;
        pos.to = middlePos.localPosition;
        pos.mid = (pos.from + pos.to) / 2f;
        pos.duration = 0.5f;
        pos.onFinished = OnResetToMiddleFinished;
        pos.Play(true);
    }

    void OnResetToMiddleFinished(UITweener tween)
    {
        if (!hasRefresh)
        {
            hasRefresh = true;
            StartCoroutine(RefreshCards());
        }
    }

    /// <summary>
    /// With two or more untaken cards, up to the first three swing out from the middle, alternating
    /// leftPos and rightPos (i 0 left, 1 right, 2 left), each starting 0.25 seconds after the last.
    /// A single card skips this. Every untaken card then tweens from middlePos back to its own
    /// itemPoses slot.
    /// </summary>
    IEnumerator RefreshCards()
    {
        int count = emptyIndexs.Count;

        if (count > 3)
        {
            count = 3;
        }
        if (count > 1)
        {
            for (int i = 0; i < count; i++)
            {
                TweenPositionEx pos = positions[emptyIndexs[i]];
                pos.from = middlePos.localPosition;
                if (i % 2 == 0)
                {
                    pos.mid = leftPos.localPosition;
                }
                else
                {
                    pos.mid = rightPos.localPosition;
                }

                pos.to = middlePos.localPosition;
                pos.duration = 0.5f;
                pos.enabled = true;
                pos.Reset();
                pos.Play(true);
                yield return new WaitForSeconds(0.25f);
            }
        }
        foreach (int index in emptyIndexs)
        {
            TweenPositionEx pos = positions[index];
            pos.from = middlePos.localPosition;
            pos.to = itemPoses[index].transform.localPosition;
            // Every return tween calls OnRefreshFinished, so the card colliders open as soon as
            // any card lands.
            pos.onFinished = OnRefreshFinished;
            pos.mid = (pos.from + pos.to) / 2f;
            pos.Reset();
            pos.enabled = true;
            pos.Play(true);
        }

    }

    void OnRefreshFinished(UITweener tweener)
    {
        screenInfoLabel.gameObject.SetActive(true);
        screenCollider.enabled = false;
        OpenBoxCollider(true);
    }

    public void ClickACard(GameObject obj)
    {

        // The slot comes from the first character of the clicked object's name: a name starting
        // with "4" gives slot 3. Only single-digit prefixes parse this way, and a slot not in
        // emptyIndexs is ignored.
        int clickIndex = int.Parse(obj.name.Substring(0, 1));
        clickIndex--;
        if (!emptyIndexs.Contains(clickIndex))
        {
            return;
        }
        EightAward(clickIndex + 1);
        // Closes the card colliders after the request so no other card can be clicked meanwhile.
        OpenBoxCollider(false);
    }

    void OnClickCardFinished(UITweener tweener)
    {
        hasGetTexObjs[clickIndex - 1].gameObject.SetActive(true);
        GameDropCtrl drop = ServerEight.Instance.oneDayServerDrops[0];

        ShowDropItem(drop);
    }


    /// <summary>
    /// Only card drops get a quality frame, named "Quality_" plus the card's quality as a number;
    /// other drop types hide the frame.
    /// </summary>
    void ShowDropItem(GameDropCtrl drop)
    {

        switch (drop.type)
        {
            case DropType.CARD:
                dropBgSprite.spriteName = "Quality_" + (int)(GameCards.Instance.dic[drop.id].quality);
                dropBgSprite.gameObject.SetActive(true);
                break;
            default:
                dropBgSprite.gameObject.SetActive(false);
                break;
        }
        dropIconTex.mainTexture = GameTools.GetDropTexture(drop.type, drop.id);
        dropCountLabel.text = "X" + drop.count.ToString();
        afterOpenObj.SetActive(true);
    }

    /// <summary>
    /// Closing the detail panel reveals the cards that were not picked.
    /// </summary>
    public void HideDetail()
    {
        OpenBoxCollider(false);
        afterOpenObj.SetActive(false);
        OpenLeftCards();
    }

    /// <summary>
    /// 打开碰撞还是关闭碰撞
    /// </summary>
    /// <param name="flag"></param>
    void OpenBoxCollider(bool flag)
    {
        foreach (BoxCollider box in colliders)
        {
            box.enabled = flag;
        }
    }

    /// <summary>
    /// The handler is added just before the request and removes itself in the callback, so each
    /// subscription handles one response.
    /// </summary>
    void EightAward(int index)
    {
        GameEight.Instance.gameEightAwardOkCallBack += Instance_gameEightAwardOkCallBack;
        GameEight.Instance.EightAward(index);
    }

    /// <summary>
    /// index is one-based. The first entry of oneDayServerDrops becomes the card face, the slot
    /// leaves emptyIndexs and the id leaves hasNotGetDropIds, before a one-second flip to 180
    /// degrees chains OnClickCardFinished.
    /// </summary>
    void Instance_gameEightAwardOkCallBack(int index, string id)
    {
        clickIndex = index;
        GameEight.Instance.gameEightAwardOkCallBack -= Instance_gameEightAwardOkCallBack;
        GameDropCtrl drop = ServerEight.Instance.oneDayServerDrops[0];
        emptyIndexs.Remove(index - 1);
        hasNotGetDropIds.Remove(id);
        itemTexs[index - 1].mainTexture = GameTools.GetDropTexture(drop.type, drop.id);
        countLabels[index - 1].text = "X" + drop.count;
        hasGetTexObjs[index - 1].gameObject.SetActive(false);
        rotations[index - 1].enabled = true;
        rotations[index - 1].from = new Vector3(0, 0, 0);
        rotations[index - 1].to = new Vector3(0, 180, 0);
        rotations[index - 1].Reset();
        rotations[index - 1].onFinished = OnClickCardFinished;
        rotations[index - 1].duration = 1f;
        rotations[index - 1].Play(true);
    }


}
