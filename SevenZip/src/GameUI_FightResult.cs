/*
 * Runs the post-fight result screen. Open lowers the bottom menu, opens the UI and calls Init,
 * which shows the victory or defeat layout from FightResultManager.isSuccess and fills both
 * players' labels from GamePlayer and GameRank. On victory the player picks a card: OpenCard sets
 * that card's texture from the first award in GameRank's feed, or a gold icon when there is none,
 * and flips it with a rotation tween. The tween's finish calls OnPlayFinished, which shows the
 * exit button and updates gold. ifHasAward is the state passed from the pick to the finish
 * handler. Exit clears the fight result and opens the rank UI.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameUI_FightResult : GameUI
{
    /// <summary>
    /// Set in Awake to the newest instance and never cleared here.
    /// </summary>
    public static GameUI_FightResult instance;

    //title
    public GameObject successTitleObj;  //胜利title
    public GameObject failureTitleObj;  //失败title

    public GameObject cardObjs;         //卡片
    public GameObject infoObjs;         //奖品信息
    public GameObject exitBtObj;        //返回按钮

    //玩家信息
    public UILabel myLevelLabel;
    public UILabel enemyLevelLabel;
    public UILabel myNameLabel;
    public UILabel enemyNameLabel;
    public UILabel expLabel;

    //卡片
    public TweenRotation[] rotations;
    public Material[] cardMaterials;
    public BoxCollider myCollider;
    public BoxCollider cardCollider;

    //背景光
    public Transform bgLightTr;

    //卡片缩放
    public TweenScale[] cardScales;

    /// <summary>
    /// Written by OpenCard and read by OnPlayFinished, so a card must be picked before its flip
    /// finishes for the right branch to run.
    /// </summary>
    private bool ifHasAward;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        Open();
    }

    void Release()
    {
        successTitleObj = null;
        failureTitleObj = null;
        cardObjs = null;
        infoObjs = null;
        exitBtObj = null;
        bgLightTr = null;
    }
    /// <summary>
    /// Plays the UI entry animation after the base open.
    /// </summary>
    public override void OpenUI(GameUIType _type)
    {
        base.OpenUI(_type);
        PlayerUIAnimation();
    }

    /// <summary>
    /// Releases the atlas, nulls the held references and destroys the object, then unloads unused
    /// assets and forces a GC. The component cannot be reused after this.
    /// </summary>
    public override void CloseUI(GameUIType type)
    {
        base.CloseUI(type);

        GameTools.ReleaseAtlas(gameObject);
        Release();
        Destroy(gameObject);
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }
    /// <summary>
    /// Called from Start. It lowers the bottom menu before opening; Exit raises it again.
    /// </summary>
    public void Open()
    {
        GameUI_DownMenu.Ins.Low();

        OpenUI(GameUIType.NONE);
        Init();
    }
    /// <summary>
    /// Fight data is cleared before closing, so a later result screen does not see this fight's
    /// success flag or type. The rank UI is opened after this object is torn down.
    /// </summary>
    public void Exit()
    {
        GameUI_DownMenu.Ins.High();

        ClearFightDatas();
        CloseUI(GameUIType.NONE);
        GameUI_Con_Rank.Ins.InstanceUIObj();
    }

    void Init()
    {
        // Both colliders stay off until a card is picked. OpenCard enables them, and
        // OnPlayFinished turns myCollider off again.
        myCollider.enabled = false;
        cardCollider.enabled = false;

        if (HxSingleton<FightResultManager>.Ins.isSuccess)
        {
            successTitleObj.SetActive(true);
            failureTitleObj.SetActive(false);
            cardObjs.SetActive(true);
            infoObjs.SetActive(true);
            exitBtObj.SetActive(false);

            // Card scale tweens only run on victory; OnPlayFinished disables them once a card has
            // flipped.
            foreach (TweenScale item in cardScales)
            {
                item.enabled = true;
                item.Play(true);
            }
        }
        else
        {
            successTitleObj.SetActive(false);
            failureTitleObj.SetActive(true);
            cardObjs.SetActive(false);
            infoObjs.SetActive(false);
            exitBtObj.SetActive(true);
        }

        //玩家信息
        myLevelLabel.text = "Lv." + GamePlayer.Instance.data.playerLevel;
        myNameLabel.text = GamePlayer.Instance.data.playerName;
        enemyLevelLabel.text = "Lv." + GameRank.Instance.challengePlayerLevel;
        enemyNameLabel.text = GameRank.Instance.challengePlayerName;
        expLabel.text = GameRank.Instance.addExp.ToString();
    }

    //清除战斗信息
    void ClearFightDatas()
    {
        // Resets the shared result to its defaults: not successful, FightType.None.
        HxSingleton<FightResultManager>.Ins.isSuccess = false;
        HxSingleton<FightResultManager>.Ins.types = FightType.None;
    }

    void Update()
    {
        // Spins the background light at 45 degrees per second, independent of frame rate. At 60
        // fps that is 0.75 degrees per frame.
        bgLightTr.Rotate(0, 0, 45.0f * Time.deltaTime);
    }

    /// <summary>
    /// The card index is the single character at position 4 of the clicked object's name. An object
    /// named "Card2" gives Substring(4,1) = "2", so index 2. The name needs a digit at that
    /// position or int.Parse throws, and only indices 0 to 9 can be expressed.
    /// </summary>
    public void OpenCard(GameObject obj)
    {
        myCollider.enabled = true;
        cardCollider.enabled = true;

        int index = int.Parse(obj.name.Substring(4, 1));

        // Only the entry matching index is touched. An index at or beyond rotations.Length flips
        // nothing, but the colliders have already been enabled.
        for (int i = 0; i < rotations.Length; i++)
        {
            if (i == index)
            {
                //设置掉落物
                if (GameRank.Instance.feed.award.Count > 0)
                {
                    ifHasAward = true;
                    var temp = GameRank.Instance.feed.award[0];
                    cardMaterials[i].mainTexture = ClientDropData.Instance.GetDropIcon(temp.id, (DropType)temp.type);
                }
                else
                {
                    //如果没有掉落物只有铜钱
                    ifHasAward = false;
                    cardMaterials[i].mainTexture = ClientDropData.Instance.GetDropIcon(string.Empty, DropType.GOLD);
                }

                // The pose is set before the tween is configured, so each flip starts face-down at
                // (270,0,0) and turns half a turn around Y to (270,180,0).
                rotations[i].transform.eulerAngles = new Vector3(270.0f, 0, 0);
                rotations[i].from = new Vector3(270.0f, 0, 0);
                rotations[i].to = new Vector3(270.0f, 180.0f, 0);
                rotations[i].enabled = true;
                // Removed before it is added, so a second flip of the same card runs
                // OnPlayFinished once.
                rotations[i].onFinished -= OnPlayFinished;
                rotations[i].onFinished += OnPlayFinished;
                rotations[i].Reset();
                rotations[i].Play(true);
                break;
            }
        }
    }

    /// <summary>
    /// Shows the exit button and stops the card scaling. With an award, it pushes the feed's gold
    /// to ServerPlayer and then checks the rank feed. Without one, it first shows a gold drop for
    /// the difference.
    /// </summary>
    public void OnPlayFinished(UITweener myTween)
    {
        myCollider.enabled = false;
        exitBtObj.SetActive(true);
        foreach (TweenScale item in cardScales)
        {
            item.enabled = false;
        }

        if (ifHasAward)
        {
            ServerPlayer.Instance.UpdatePlayer(GameRank.Instance.feed.gold);
            CheckResultData();
        }
        else
        {
            // The gain is the feed's gold total minus the player's current money, read before
            // UpdatePlayer is called with that total. A total of 1500 against 1200 in hand shows a
            // drop of 300.
            double goldOffset = (GameRank.Instance.feed.gold) - GamePlayer.Instance.data.money;

            GameDropCtrl gdc = new GameDropCtrl();
            gdc.type = DropType.GOLD;
            gdc.count = (int)goldOffset;
            List<GameDropCtrl> list = new List<GameDropCtrl>();
            list.Add(gdc);

            GameTools.ShowDrops(list, this.transform);
            ServerPlayer.Instance.UpdatePlayer(GameRank.Instance.feed.gold);
        }
    }

    /// <summary>
    /// Forwards to ServerRank.CheckFeed. Called from OnPlayFinished when the card held an award.
    /// </summary>
    public void CheckResultData()
    {
        ServerRank.Instance.CheckFeed();
    }
}
