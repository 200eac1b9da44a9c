/*
 * Ranking screen built on DynamicListManagerBase, which reuses a small set of row objects while
 * the list scrolls. SetRankInfo starts a coroutine that runs over several frames. It copies
 * GameRank's ordered role list into datas, records the player's index, and passes the data to
 * InitData with CameraState.Appoint and that index. It then fills the owner summary labels. The
 * base class calls SetOneItem for each visible row, which chooses sprites by position and fills
 * the portrait, pets, score ratio and challenge or view buttons. Update drives the base DoUpdate
 * every frame. The static instance is taken by the first object to run Awake.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class GameUI_Ctrl_Rank : DynamicListManagerBase
{
    public UIPanel itemPanel;

    public List<GameRankCtrl> datas;

    /// <summary>
    /// Set only when empty, so a second ranking object created later does not replace the first.
    /// </summary>
    public static GameUI_Ctrl_Rank instance;

    public Dictionary<string,GameObject> exchangeObjDic = new Dictionary<string, GameObject>();

    public GameObject loading;

    public UILabel ownerPositionLabel;

    public UILabel challengeCountLabel;

    public UILabel ownerNameLabel;

    public int selfIndex = 0;

    bool ifExchangeInit = false;

    void Awake()
    {
        // Awake is called on the base explicitly, so the base class setup still runs.
        base.Awake();
        if (instance == null) 
        {
            instance = this;
        }
    }
    /// <summary>
    /// Every entry of itemObjs is cast to GameUI_Ctrl_RankItem, so the list must hold only that row
    /// type.
    /// </summary>
    public void Release()
    {
        for (int i = 0; i < this.itemObjs.Count; i++) 
        { 
            ((GameUI_Ctrl_RankItem)itemObjs[i]).Release();
        }
    }
    void Start()
    {
       
    }

    void Update()
    {
        DoUpdate();
    }

    public bool IsSelfInItems()
    {
        // Checks an inclusive window ending at curItemIndex. For example, curItemIndex 20 with 8
        // row objects accepts selfIndex 12 to 20.
        if (selfIndex >= this.curItemIndex - this.itemObjs.Count && selfIndex <= this.curItemIndex)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Finds the player's row by the name SetOneItem gives each row, which is its index. Returns
    /// null when that row is not currently built.
    /// </summary>
    public GameUI_Ctrl_RankItem GetSelfItem()
    {
        foreach (GameUI_Ctrl_RankItem item in this.itemObjs)
        {
            if (item.name.Equals(selfIndex.ToString())) 
            {
                return item;
            }
        }
        return null;
    }

    #region  init
    public void SetRankInfo()
    {
        StartCoroutine(SetRankInfoIe());
    }

    /// <summary>
    /// Each yield return 1 waits a frame, spreading the list build over several frames. selfIndex
    /// is set by SetRankDatas before InitData uses it.
    /// </summary>
    IEnumerator SetRankInfoIe()
    {
        yield return 1;
        this.datas = SetRankDatas();
        yield return 1;
        List<System.Object> objs = new List<System.Object>();
        foreach (GameRankCtrl item in datas)
        {
            objs.Add(item);
        }
        yield return 1;
        this.InitData(objs, CameraState.Appoint, selfIndex);
        yield return 1;
        SetOwnerInfo();
        yield return 1;
    }

    /// <summary>
    /// Reads entries in roleLists order. If the player is not in the list, selfIndex keeps its
    /// previous value, which starts at 0.
    /// </summary>
    List<GameRankCtrl> SetRankDatas()
    {
        List<GameRankCtrl> datas = new List<GameRankCtrl>();

        for (int i = 0; i < GameRank.Instance.roleLists.Count; i++)
        {
            GameRankCtrl data = GameRank.Instance.dic[GameRank.Instance.roleLists[i]];
            if (data.roleId.Equals(GamePlayer.Instance.data.playerId))
            {
                this.selfIndex = i;
            }
            datas.Add(data);
        }
        return datas;
    }

    /// <summary>
    /// The player may challenge only entries ranked above them and at most 8 places ahead. With the
    /// player at index 20, indices 12 to 19 qualify. If either id is not in roleLists, IndexOf
    /// gives -1.
    /// </summary>
    public bool IfCanChallenge(GameRankCtrl ctrl)
    {
        int ctrlIndex = GameRank.Instance.roleLists.IndexOf(ctrl.roleId);
        int selfIndex = GameRank.Instance.roleLists.IndexOf(GamePlayer.Instance.data.playerId);

        if (ctrlIndex < selfIndex && ctrlIndex + 8 >= selfIndex) 
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// The view button appears only for positions below 10 that cannot be challenged.
    /// </summary>
    public bool IfShowViewButton(GameRankCtrl ctrl)
    {
        if (ctrl.position < 10)
        {
            if (!IfCanChallenge(ctrl))
            {
                return true;
            }
            else 
            {
                return false;
            }
        }
        else 
        {
            return false;
        }
    }

    public override void SetOneItem(DynamicListItemBase itemObj, System.Object dataCtrl, int index)
    {
        base.SetOneItem(itemObj,dataCtrl,index);

        GameUI_Ctrl_RankItem rankItemBase = (GameUI_Ctrl_RankItem)itemObj;
        GameRankCtrl ctrl = (GameRankCtrl)dataCtrl;

        if (rankItemBase == null)
        {
            return;
        }
        rankItemBase.name = index.ToString();
        rankItemBase.gameObject.SetActive(true);
 
        // Positions 1 to 10 use a number sprite, such as "RankNum7", instead of the text label.
        // Positions 1 to 3 also get their own background and icon frame.
        if (ctrl.position <= 10 )
        {
            rankItemBase.rankPosBg.gameObject.SetActive(true);
            rankItemBase.rankPosBg.spriteName = "RankNum" + ctrl.position;

            if (ctrl.position <=3) 
            {
                rankItemBase.bgSprite.spriteName = "rankItemBg0";
                rankItemBase.iconSelfBg.spriteName = "rankiconbg1-3";
            }
            else
            {
                rankItemBase.bgSprite.spriteName = "rankItemBg2";
                rankItemBase.iconSelfBg.spriteName = "rankiconbg4";
            }
            rankItemBase.positionlabel.gameObject.SetActive(false);
        }
        else 
        {
            rankItemBase.rankPosBg.gameObject.SetActive(false);
            rankItemBase.bgSprite.spriteName = "rankItemBg2";
            rankItemBase.positionlabel.gameObject.SetActive(true);


            rankItemBase.positionlabel.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_361) + ":" + ctrl.position;
            rankItemBase.iconSelfBg.spriteName = "rankiconbg4";

        }

        // The server portrait is used when one exists. Otherwise a default icon is loaded, one for
        // positions 1 to 3 and another for the rest.
        Texture self = ServerImage.Instance.ReadImage(ctrl.roleId);
        if (self == null)
        {
            if (ctrl.position <= 3) 
            {
                self = HxSingleton<HxIO>.Ins.LoadOther("rankicon1");
            }
            else 
            {
                self = HxSingleton<HxIO>.Ins.LoadOther("rankicon4");
            }
        }

        // One pet slot per bgPets entry. Slots beyond petIcons.Length are hidden, so a row reused
        // from a player with more pets shows no leftovers.
        for (int i = 0; i < rankItemBase.bgPets.Length; i++)
        {
            if (i < ctrl.petIcons.Length)
            {
                string key = ctrl.petIcons[i];
                if(!ClientCardData.Instance.dic.ContainsKey(key))
                {
                    return;
                }
                ClientCardCtrl clientCard = ClientCardData.Instance.dic[ctrl.petIcons[i]];

                rankItemBase.bgPets[i].gameObject.SetActive(true);
                rankItemBase.bgPets[i].spriteName = "Quality_" + clientCard.quality;
                rankItemBase.iconPets[i].gameObject.SetActive(true);
                rankItemBase.iconPets[i].mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(clientCard.icon);   
            }
            else
            {
                rankItemBase.bgPets[i].gameObject.SetActive(false);
                rankItemBase.iconPets[i].gameObject.SetActive(false);
            }
        }

        rankItemBase.iconSelfTexture.mainTexture = self;
        string selfName = ctrl.name;
        rankItemBase.nameLabel.text = selfName;
        rankItemBase.levelLabel.text = "Lv." + ctrl.level;

        // The ratio is divided by 6 with integer division: 45 becomes 7, shown as "7/10".
        int score = GetScoreRatio(ctrl.position);
        score = score / 6;
        rankItemBase.id = ctrl.roleId;

        // On the player's own row, selfIndex is updated to the row index. The row shows the
        // player's score and refresh control in place of challenge, view and ratio.
        if (ctrl.roleId.Equals(GamePlayer.Instance.data.playerId))
        {
            this.selfIndex = index;
            rankItemBase.viewObj.SetActive(false);
            rankItemBase.scoreValueLabel.gameObject.SetActive(true);

            rankItemBase.scoreValueLabel.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_362) + ":" + ServerRank.Instance.score;
            rankItemBase.challengeObj.SetActive(false);
            rankItemBase.refreshObj.SetActive(true);
            rankItemBase.refreshObj.transform.parent.gameObject.SetActive(true);
            rankItemBase.scoreRatioLabel.gameObject.SetActive(false);
            rankItemBase.bgSprite.spriteName = "rankItemBg1";
            
        }
        else 
        {
            rankItemBase.scoreValueLabel.gameObject.SetActive(false);
            rankItemBase.challengeObj.SetActive(true);
            rankItemBase.refreshObj.SetActive(false);

            rankItemBase.scoreRatioLabel.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_363) + ":" + score + "/10" + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_364);
            rankItemBase.scoreRatioLabel.gameObject.SetActive(true);

            if (IfCanChallenge(ctrl))
            {
                rankItemBase.challengeBg.spriteName = "RankChallenge";
                rankItemBase.challengeCollider.enabled = true;
            }
            else
            {
                rankItemBase.challengeBg.spriteName = "RankChallengeBlack";
                rankItemBase.challengeCollider.enabled = false;
            }
            if (IfShowViewButton(ctrl))
            {
                rankItemBase.viewObj.SetActive(true);
            }
            else
            {
                rankItemBase.viewObj.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Interpolates from the nearest configured position chosen by GetScoreRatioKey: efficiency
    /// minus (rank - standard) * score / 100, truncated. For example, standard 10 with efficiency
    /// 60 and score 50 gives 60 - 4*50/100 = 58 at rank 14.
    /// </summary>
    public int GetScoreRatio(int rank)
    {
        int standard = GetScoreRatioKey(rank);
        RankRatioCtrl standardInfo = ClientRankScore.Instance.rankScores[standard.ToString()];

        int eff = 0;

        eff = (int)(standardInfo.efficiency - (rank - standard) * standardInfo.score / 100f);
        return eff;
    }

    /// <summary>
    /// Sorts the configured positions ascending and finds the first one at or above rank, then
    /// returns the one before it. With keys 1, 10 and 50: rank 5 or 10 gives 1, rank 30 gives 10,
    /// rank 80 gives 50. A rank at or below the smallest key returns the smallest key.
    /// </summary>
    public int GetScoreRatioKey(int rank)
    {
        List<int> positions = new List<int>();

        foreach (KeyValuePair<string,RankRatioCtrl> item in ClientRankScore.Instance.rankScores)
        {
            int position = int.Parse(item.Key);
            positions.Add(position);
        }

        positions.Sort(delegate(int pos0, int pos1)
        { return pos0 - pos1; });

        for (int i = 0; i < positions.Count; i++)
        {
            if (positions[i] >= rank)
            {
                if (i == 0)
                {
                    return positions[0];
                }
                else
                {
                    return positions[i - 1];
                }
            }
        }
        return positions[positions.Count - 1];

    }

    #endregion



    public void SetExchangeInfo()
    {
        // Asks the exchange manager to build its items while ifExchangeInit is false.
        if (!ifExchangeInit)
        {
            GameUI_Ctrl_ExchangeManager.Ins.InitExchangeItems();
        }
    }


    public void SetOwnerInfo()
    {
        ownerPositionLabel.text = ServerRank.Instance.position + "";

        // Remaining challenges are the total allowed minus those already used.
        int count = GameRank.Instance.GetTotalCount() - GameRank.Instance.hasChallengeCount;
        challengeCountLabel.text = count + "";
    }

    /// <summary>
    /// Estimates a display width with two character widths. wordCount characters count as 30 and
    /// the rest as 18, so a 5-character name with wordCount 2 gives 60 + 54 = 114.
    /// </summary>
    public int GetNeedShowLength(string name)
    {
        int wordCount = GameTools.GetWordCount(name);
        int len = name.Length;
        int width =  wordCount*30 + (len - wordCount) *18;

        return width;
    }
}
