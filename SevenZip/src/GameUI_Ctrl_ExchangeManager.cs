/*
 * Runs the rank reward and point exchange panel. Awake stores the instance in `Ins` and subscribes
 * to GameRank's award and exchange callbacks, and each of those callbacks rebuilds the panel.
 * InitExchangeItems fills two sets of rows. The reward rows come from config ranks that the server
 * reports in arenaAward. The exchange rows pair ClientRankScore's exchange data with exchangeObjs
 * by position and show each entry's remaining purchases from ServerRank.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class GameUI_Ctrl_ExchangeManager : MonoBehaviour
{
    /// <summary>
    /// The last instance to run Awake; later instances replace it.
    /// </summary>
    public static GameUI_Ctrl_ExchangeManager Ins;
    public List<GameObject> getObjs;
    public List<GameUI_Ctrl_ExchangeItem> exchangeObjs;
    public UILabel ownerScoreLabel;

    private void Awake()
    {
        Ins = this;
        RegisterCallBack();
    }
    public void Release()
    {
        GameTools.ReleaseUI(getObjs);
        for (int i = 0; i < exchangeObjs.Count; i++)
        {
            exchangeObjs[i].Release();
        }
    }

    void Start ()
    {

    }
	
    void Update ()
    {
	
	}
    public void RegisterCallBack()
    {
        GameRank.Instance.gameRankAwardOkCallBack += new GameRank.GameRankAwardOkCallBack(Instance_gameRankAwardOkCallBack);
        GameRank.Instance.gameRankExchangeOkCallBack += new GameRank.GameRankExchangeOkCallBack(Instance_gameRankExchangeOkCallBack);
        GameRank.Instance.gameRankExchangeCardOkCallBack += new GameRank.GameRankExchangeCardOkCallBack(Instance_gameRankExchangeCardOkCallBack);
    }
    public void CancelCallBack()
    {
        // Removing a newly created delegate works because delegates compare equal when they have
        // the same target and method.
        GameRank.Instance.gameRankAwardOkCallBack -= new GameRank.GameRankAwardOkCallBack(Instance_gameRankAwardOkCallBack);
        GameRank.Instance.gameRankExchangeOkCallBack -= new GameRank.GameRankExchangeOkCallBack(Instance_gameRankExchangeOkCallBack);
        GameRank.Instance.gameRankExchangeCardOkCallBack -= new GameRank.GameRankExchangeCardOkCallBack(Instance_gameRankExchangeCardOkCallBack);

    }

    void Instance_gameRankAwardOkCallBack(int level)
    {
        InitExchangeItems();
    }
    /// <summary>
    /// 领奖
    /// </summary>
    public void InitExchangeItems()
    {
        // `keys` has one entry per configured rank award: the rank as a string if the server lists
        // it in arenaAward, or an empty string if not.
        List<string> keys = new List<string>();
        for (int i = 0; i < ClientBaseConfig.Instance.data.arena_rank_award.Length; i++)
        {
            RankAward data = ClientBaseConfig.Instance.data.arena_rank_award[i];
            int rank = data.rank;

            if (ServerRank.Instance.arenaAward.ContainsKey(rank.ToString()))
            {
                keys.Add(rank.ToString());
            }
            else 
            {
                
                keys.Add(string.Empty);
            }
        }
        // Reward rows are filled in order, skipping empty keys. For ranks 1, 10 and 50 where the
        // server lists only 1 and 50, row 0 shows rank 1, row 1 shows rank 50, and the remaining
        // rows are hidden.
        int getIndex = 0;
        for (int i = 0; i < keys.Count; i++)
        {
            if (!keys[i].Equals(string.Empty))
            {
                GameObject go = getObjs[getIndex];
                GameUI_Ctrl_ExchangeItem temp = go.GetComponent<GameUI_Ctrl_ExchangeItem>();
                go.SetActive(true);
                // The "first" wording depends on the award's position in the config (i == 0), not
                // on its rank value.
                if (i == 0)
                {
                    temp.descLabel.text = "Ranked first for the first time can get";
                }
                else 
                {
                    temp.descLabel.text = "The first time into the top " + ClientBaseConfig.Instance.data.arena_rank_award[i].rank + " can get";
                }
                temp.nameLabel.text = ClientBaseConfig.Instance.data.arena_rank_award[i].point + " Potential Elixir";
                temp.iconTex.mainTexture = HxSingleton<HxIO>.Ins.LoadItem(ClientItemData.Instance.datas["it_ql002"].icon);
                // A claimable row hides its dark cover and stores its rank as the award level; any
                // other row stays covered and cannot claim.
                if (IfCanExchange(keys[i]))
                {
                    temp.bgBlackSpriteObj.SetActive(false);
                    temp.getAwardLevel = int.Parse(keys[i]);
                    temp.ifCanAward = true;
                }
                else
                {
                    temp.bgBlackSpriteObj.SetActive(true);
                    temp.ifCanAward = false;
                }
                getIndex++;
                DropCtrl dropCtrl = new DropCtrl();
                dropCtrl.type = (int)DropType.ITEM;
                dropCtrl.id = "it_ql002";
                dropCtrl.insId = "it_ql002";
                temp.iconCtrl.Init(dropCtrl);
            }
        }
        for (int i = getIndex; i < getObjs.Count; i++)
        {
            getObjs[i].SetActive(false);
        }
        ownerScoreLabel.text = GameRank.Instance.ownerScores + string.Empty;

        for (int i = 0; i < exchangeObjs.Count; i++)
        {
            // Exchange row i uses exchange entry i, so there must be at least as many entries as
            // rows.
            RankExchangeCtrl serverData = ClientRankScore.Instance.rankExchangeDatas[i];
            GameUI_Ctrl_ExchangeItem exchangeItem = exchangeObjs[i];
            DropCtrl dropCtrl = new DropCtrl();
            ClientDropCtrl[] dc = ClientDropData.Instance.dic[serverData.dropId];
            // Only the first drop record of the drop id sets the type, name and icon. A type not
            // listed in the switch leaves the row's name and icon unchanged.
            dropCtrl.type = int.Parse (dc [0].type);
            switch ((DropType)dropCtrl.type)
            {
                case DropType.CardChip:
                    ClientCardCtrl cardCtrl = ClientCardData.Instance.GetClientCardCtrl(dc[0].id);
                    exchangeItem.nameLabel.text = cardCtrl.name +"[ff0000](" + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_53)+")[-] x" + dc[0].count.ToString();
                    exchangeItem.iconTex.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(cardCtrl.icon);
                    break;
                case DropType.EQUIP:
                    ClientEquipmentCtrl equipCtrl = ClientEquipment.Instance.GetEquipCtrl(dc[0].id);
                    exchangeItem.nameLabel.text = equipCtrl.name + " x" + dc[0].count.ToString();
                    exchangeItem.iconTex.mainTexture = HxSingleton<HxIO>.Ins.LoadEquip(equipCtrl.icon);
                    break;
                case DropType.ITEM:
                    ClientItemCtrl itemCtrl = ClientItemData.Instance.GetClientItemCtrl(dc[0].id);
                    exchangeItem.nameLabel.text = itemCtrl.name + " x" + dc[0].count.ToString();
                    exchangeItem.iconTex.mainTexture = HxSingleton<HxIO>.Ins.LoadItem(itemCtrl.icon);
                    break;
                case DropType.EquipmentChip:
                    ClientEquipmentCtrl equipChipCtrl = ClientEquipment.Instance.GetEquipCtrl(dc[0].id);
                    exchangeItem.nameLabel.text = equipChipCtrl.name + "[ff0000](" + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_50) + ")[-] x" + dc[0].count.ToString();
                    exchangeItem.iconTex.mainTexture = HxSingleton<HxIO>.Ins.LoadEquip(equipChipCtrl.icon);
                    break;
            }

            // A purchase limit of 0 shows no limit text. Otherwise the count used so far is looked
            // up by drop id; with a limit of 5 and 2 used, the label reads "3 times Left".
            if (serverData.purchase == 0)
            {
                exchangeItem.infoLabel.text = string.Empty;
            }
            else 
            {
                int purchase = 0;

                if (ServerRank.Instance.exchangeDatas != null)
                {
                    foreach (RankExchange exchageData in ServerRank.Instance.exchangeDatas)
                    {
                        if (exchageData != null)
                        {
                            if (exchageData.dropId.Equals(serverData.dropId))
                            {
                                purchase = exchageData.purchase;
                                break;
                            }
                        }
                    }
                }
                exchangeItem.infoLabel.text = "# times Left".Replace("#", (serverData.purchase - purchase).ToString());
            }
            exchangeItem.descLabel.text = "Cost # Points".Replace("#", serverData.score.ToString ());

            dropCtrl.id = serverData.dropId;
            dropCtrl.insId = serverData.dropId;
            exchangeItem.iconCtrl.Init (dropCtrl);
            exchangeItem.data = serverData;
        }
    }

    void Instance_gameRankExchangeOkCallBack()
    {
        RefreshScoreUI();
        InitExchangeItems();
    }

    void Instance_gameRankExchangeCardOkCallBack()
    {
        RefreshScoreUI();
        InitExchangeItems();
    }
    public void RefreshScoreUI() 
    {
        ownerScoreLabel.text = GameRank.Instance.ownerScores.ToString();
    }
    public bool IfCanExchange(string key)
    {
        // A rank flagged true is claimable. An unflagged rank becomes claimable when the player's
        // position is at or above it; position 8 against key "10" gives 8 <= 10, so the local flag
        // is set and the method returns true. Callers pass only keys that exist in arenaAward.
        if ( ServerRank.Instance.arenaAward[key])
        {
            return true;
        }
        else 
        {
            if (ServerRank.Instance.position <= int.Parse (key))
            {
                //改变本地的数据:排名才是要用来决定这个的东西
                ServerRank.Instance.arenaAward[key] = true;
                return true;
            }
        }
        return false;
    }

}
