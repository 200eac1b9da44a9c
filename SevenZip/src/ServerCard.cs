/*
 * Keeps the client's copy of the player's cards, card chips and partner links, and sends card
 * operations to the server. Each public request method passes its arguments and a handler to
 * ServerHelper. When the reply arrives, the handler decodes res.value as JSON or a number and
 * reads further values from res.args. It then updates dic, chipDic, items and player currency, and
 * raises the matching event if anyone subscribed. dic stays null until InitData and chipDic until
 * InitChipData, and handlers index them directly, so unknown ids throw KeyNotFoundException. Id
 * lists travel as underscore-joined strings.
 */
using System.Collections.Generic;
using UnityEngine;

public class ServerCard
{
    #region call backs
    //请求第一个宠物成功回调事件
    public delegate void ServerChooseFirstPetOKCallBack(string petId);

    public event ServerChooseFirstPetOKCallBack serverChooseFirstPetOKCallBack;

    //请求第一个宠物错误回调事件
    public delegate void ServerChooseFirstPetErrorCallBack(GameErrorType error);

    /// <summary>
    /// Raised with res.errorMsg when ChooseFirstPetHandler sees any value other than NO_ERROR; that
    /// handler is the only one here that checks errorMsg.
    /// </summary>
    public event ServerChooseFirstPetErrorCallBack serverChooseFirstPetErrorCallBack;

    //请求摆脱成功回调事件
    public delegate void ServerMatchPartnerOKCallBack(string cardInsId, string partnerId);

    public event ServerMatchPartnerOKCallBack serverMatchPartnerOKCallBack;

    //请求升级成功回调事件
    public delegate void ServerUpdateCardOKCallBack(ServerCardCtrl main, List<string> removeIds);

    public event ServerUpdateCardOKCallBack serverUpdateCardOKCallBack;

    //请求升级错误回调事件
    public delegate void ServerUpdateCardErrorCallBack(GameErrorType type);

    public event ServerUpdateCardErrorCallBack serverUpdateCardErrorCallBack;

    //请求种子升级成功回调事件
    public delegate void ServerUpdateCardWithSeedCallBack(string id, string[] ids);

    public event ServerUpdateCardWithSeedCallBack serverUpdateCardWithSeedCallBack;

    //请求合成成功回调事件
    public delegate void ServerCardMegaCallBack(bool success, string petId, string removeId, List<GameDropCtrl> drops);

    public event ServerCardMegaCallBack serverCardMegaCallBack;

    //请求检查培训成功回调事件
    public delegate void ServerCheckTrainCardOKCallBack(string cardId, int strength, int intelligence, int artifice);

    public event ServerCheckTrainCardOKCallBack serverCheckTrainCardOKCallBack;

    //请求培训成功回调事件
    public delegate void ServerTrainOKCallBack(string id);

    public event ServerTrainOKCallBack serverTrainOKCallBack;

    //分解宠物成功回调事件
    public delegate void ServerResolveCardsOKCallBack(int trp, string[] arges);

    public event ServerResolveCardsOKCallBack serverResolveCardsOKCallBack;

    //分解宠物错误回调事件
    public delegate void ServerResolveCardsErrorCallBack(GameErrorType type);

    public event ServerResolveCardsErrorCallBack serverResolveCardsErrorCallBack;

    //请求合成宠物成功回调
    public delegate void ServerAssemblyCardOKCallBack(GameDropCtrl drop, string chipId, int count);

    public event ServerAssemblyCardOKCallBack serverAssemblyCardOKCallBack;

    //请求检查潜力值成功回调事件
    public delegate void ServerCheckPotentialCardOKCallBack(int pt, int pd, int md);

    public event ServerCheckPotentialCardOKCallBack serverCheckPotentialCardOKCallBack;

    //请求确认潜力值成功回调事件
    public delegate void ServerConfirmPotentialCardOKCallBack(string id);

    public event ServerConfirmPotentialCardOKCallBack serverConfirmPotentialCardOKCallBack;

    //请求融合宠物成功回调事件
    public delegate void ServerMeltOKCallBack(MeltFeedBack feed, string[] removeCards);

    public event ServerMeltOKCallBack serverMeltOKCallBack;

    //请求宠物熔解成功回调事件
    public delegate void ServerMeltDownOKCallBack(string id, List<GameDropCtrl> drop);

    public event ServerMeltDownOKCallBack serverMeltDownOKCallBack;

    //请求宠物进化成功回调事件
    public delegate void ServerEvolutionOKCallBack(string preId, string nowId);

    public event ServerEvolutionOKCallBack serverEvolutionOKCallBack;

    //请求宠物突破成功回调事件
    public delegate void ServerAdvancedOKCallBack(string mainId, List<string> otherIds, int bundleCount);

    public event ServerAdvancedOKCallBack serverAdvancedOKCallBack;

    //请求技能列表成功回调事件
    public delegate void ServerGetSkillListOKCallBack(List<string> skills);

    public event ServerGetSkillListOKCallBack serverGetSkillListOKCallBack;

    //请求刷新技能成功回调事件
    public delegate void ServerRefSkillOKCallBack(string cardId, int index, int count, List<string> skills);

    public event ServerRefSkillOKCallBack serverRefSkillOKCallBack;

    //请求重置技能列表成功回调事件
    public delegate void ServerRotateSkillOKCallBack(string id, int needItemCount);

    public event ServerRotateSkillOKCallBack serverRotateSkillOKCallBack;

    //请求重置技能成功回调事件
    public delegate void ServerResetSkillOKCallBack(string cardId, int index, string id);

    public event ServerResetSkillOKCallBack serverResetSkillOKCallBack;

    public delegate void ServerCancelResetSkillOKCallBack();

    public event ServerCancelResetSkillOKCallBack serverCancelResetSkillOKCallBack;

    //请求解锁技能成功回调事件
    public delegate void ServerUnLockSkillOKCallBack(string cardId, int skillIndex);

    public event ServerUnLockSkillOKCallBack serverUnLockSkillOKCallBack;

    //请求技能升段成功回调
    public delegate void ServerSkillRiseSegmentCallback(string id);

    public event ServerSkillRiseSegmentCallback serverSkillRiseSegmentCallback;

    //请求宠物继承成功回调
    public delegate void ServerInheritPetOKCallBack(Response res);

    /// <summary>
    /// Receives the raw Response, so subscribers read res.value and res.args themselves.
    /// </summary>
    public event ServerInheritPetOKCallBack serverInheritPetOKCallBack;

    #endregion call backs

    private static ServerCard instance;

    public static ServerCard Instance
    {
        get
        {
            // The instance is built on first access through this getter, and the constructor is
            // private, so every caller shares the same dic, chip collections and training
            // counters.
            if (instance == null)
            {
                instance = new ServerCard();
            }

            return instance;
        }
    }

    ///////////////////////////////////////
    ///					数据
    ///////////////////////////////////////

    public Dictionary<string, ServerCardCtrl> dic;
    /// <summary>
    /// Holds the same ChipCtrl objects as chipDic; InitChipData, AddCardChip and
    /// AssemblyCardHandler change both together so the two stay in step.
    /// </summary>
    public List<ChipCtrl> cardChipList;
    public Dictionary<string, ChipCtrl> chipDic;

    /// <summary>
    /// Maps a card instance id to its partner card id, both as strings; filled only by
    /// InitCardPartner.
    /// </summary>
    public Dictionary<string, string> dic_Partner;//依存宠物

    public string[] team;

    ///<summary>
    ///	遗物训练次数
    ///	1为加钻石训练次数
    ///	2为加荣誉币训练次数
    ///</summary>
    public int train1Count;
    /// <summary>
    /// train2Count is loaded from the cooldown entry of type 7 and train1Count from type 8, with -1
    /// read as 0; TrainCardHandler adds one to whichever counter the reply's numType names.
    /// </summary>
    public int train2Count;

    public int nowOpenCount;

    ///////////////////////////////////////
    ///					method
    ///////////////////////////////////////

    private ServerCard()
    {
    }

    #region data

    public void InitData(List<ServerCardCtrl> cards, ServerCDCtrl[] cds)
    {
        // Rebuilds the card table from scratch, so cards held before this call are dropped; a
        // repeated id in cards throws ArgumentException from Dictionary.Add.
        dic = new Dictionary<string, ServerCardCtrl>();

        foreach (var kp in cards)
        {
            // Any skills the card arrived with are discarded and replaced by three null slots.
            kp.skills = new ServerSkillCtrl[3];

            // idx is a one-based team position and 0 means not in a team, so idx 2 writes this
            // card's id into teams[1].
            if (kp.idx != 0)
            {
                ServerTeam.Instance.teams[kp.idx - 1].cardId = kp.id;
            }
            dic.Add(kp.id, kp);
        }

        // Cooldown types other than 7 and 8 are ignored; if a type appears twice the later entry
        // wins.
        foreach (var cd in cds)
        {
            if (cd.type == 7)
            {
                train2Count = cd.count;
                if (train2Count == -1)
                {
                    train2Count = 0;
                }
            }
            else if (cd.type == 8)
            {
                train1Count = cd.count;
                if (train1Count == -1)
                {
                    train1Count = 0;
                }
            }
        }
    }

    public void InitChipData(List<ChipCtrl> _cardChipList)
    {
        cardChipList = _cardChipList;
        // A null list becomes an empty one so later Add and Remove calls on cardChipList do not
        // fail.
        if (cardChipList == null)
        {
            cardChipList = new List<ChipCtrl>();
        }

        chipDic = new Dictionary<string, ChipCtrl>();

        foreach (var chip in cardChipList)
        {
            // A chip id appearing twice in the list throws ArgumentException here.
            chipDic.Add(chip.chipId, chip);
        }
    }

    public void InitCardPartner(List<CardPartnerCtrl> partner)
    {
        dic_Partner = new Dictionary<string, string>();
        // partner must be non-null, and a card id appearing twice throws ArgumentException.
        int countPro = partner.Count;
        for (int i = 0; i < countPro; i++)
        {
            dic_Partner.Add(partner[i].cardId.ToString(), partner[i].partnerCardId.ToString());
        }
    }

    #endregion data

    #region matchPartner

    /// <summary>
    /// /请求摆脱依存宠物
    /// </summary>
    /// <param name="cardInsId"></param>
    /// <param name="partnerId"></param>
    public void MatchPartner(string cardInsId, string partnerId)
    {
        // No local data changes for this request; MatchPartnerHandler only raises the event with
        // the card id and partner id taken from res.args[0] and res.args[1].
        ServerHelper.Instance.MatchPartner(cardInsId, partnerId, MatchPartnerHandler);
    }

    private void MatchPartnerHandler(Response res)
    {
        string cI = (string)res.args[0];
        string pI = (string)res.args[1];

        if (serverMatchPartnerOKCallBack != null)
        {
            serverMatchPartnerOKCallBack(cI, pI);
        }
    }

    #endregion matchPartner

    #region update

    public void UpdateCard(string mainCardId, Dictionary<string, string> others)
    {
        ServerHelper.Instance.UpgrateCard(mainCardId, others, UpdateCardHandler);
    }

    private void UpdateCardHandler(Response res)
    {
        // The reply body carries the main card's new level and exp; the consumed cards come
        // separately in res.args[0] as one underscore-joined string.
        ServerUpgrateCardFeedBack fd = JsonUtil.DeserializeObject<ServerUpgrateCardFeedBack>(res.value);

        string args = res.args[0].ToString();

        string[] removeId = args.Split('_');

        List<string> removeIds = new List<string>();

        // Consumed cards leave dic before the main card is read, so fd.id must not be among them
        // or the lookup below throws KeyNotFoundException.
        for (int i = 0; i < removeId.Length; i++)
        {
            removeIds.Add(removeId[i]);
            dic.Remove(removeId[i]);
        }

        dic[fd.id].level = fd.level;
        dic[fd.id].exp = fd.exp;

        // Gold is charged locally at 60 per consumed card: "a_b_c" splits into three ids, so 180
        // is subtracted.
        ServerPlayer.Instance.data.gold -= 60 * removeIds.Count;

        if (serverUpdateCardOKCallBack != null)
        {
            serverUpdateCardOKCallBack(dic[fd.id], removeIds);
        }
    }

    /// <summary>
    /// ids holds counts, not item ids: positions 0 to 3 are the amounts of expSeed1 to expSeed4
    /// that the handler removes. For {2,0,1} the loop builds "2_0_1" and cost 60*2 + 60*0 + 60*1 =
    /// 180.
    /// </summary>
    public void UpdateCardWithSeed(string mainId, int[] ids)
    {
        string tempStr = string.Empty;

        int cost = 0;

        for (int i = 0; i < ids.Length; i++)
        {
            // The separator goes in only from the second value on, so no leading or trailing '_'
            // appears.
            if (tempStr.Length > 0)
            {
                tempStr += "_";
            }
            tempStr += ids[i].ToString();

            cost += 60 * ids[i];
        }

        ServerHelper.Instance.UpdateCardWithSeed(mainId, tempStr, cost, UpdateCardWithSeedHandler);
    }

    private void UpdateCardWithSeedHandler(Response res)
    {
        UpdateCardWithSeedFeedBack fd = JsonUtil.DeserializeObject<UpdateCardWithSeedFeedBack>(res.value);

        instance.dic[fd.id].level = fd.level;
        instance.dic[fd.id].exp = fd.exp;

        string args = res.args[0].ToString();

        string[] ids = args.Split('_');

        // res.args[1] is unboxed with a direct cast, so it must hold a boxed int and not another
        // numeric type.
        int cost = (int)res.args[1];

        ServerPlayer.Instance.data.gold -= cost;

        //遍历种子id 移除对应数量
        for (int i = 0; i < ids.Length; i++)
        {
            // Position i selects the seed kind and the parsed number is the amount removed;
            // positions past 3 match no case and are skipped.
            switch (i)
            {
                case 0:
                    ServerItem.Instance.RemoveItemCount(GameItemData.Instance.expSeed1, int.Parse(ids[0]));
                    break;

                case 1:
                    ServerItem.Instance.RemoveItemCount(GameItemData.Instance.expSeed2, int.Parse(ids[1]));
                    break;

                case 2:
                    ServerItem.Instance.RemoveItemCount(GameItemData.Instance.expSeed3, int.Parse(ids[2]));
                    break;

                case 3:
                    ServerItem.Instance.RemoveItemCount(GameItemData.Instance.expSeed4, int.Parse(ids[3]));
                    break;
            }
        }

        if (serverUpdateCardWithSeedCallBack != null)
        {
            serverUpdateCardWithSeedCallBack(fd.id, ids);
        }
    }

    #endregion update

    #region mega

    public void CardMega(string id, int money)
    {
        ServerHelper.Instance.CardMega(id, money, CardMegaHandler);
    }

    private void CardMegaHandler(Response res)
    {
        // res.args[0] names the card consumed by the mega; it leaves dic only after the drops have
        // been passed to ServerDrops.
        string removeId = res.args[0].ToString();

        MegaCardFeedBack fd = JsonUtil.DeserializeObject<MegaCardFeedBack>(res.value);

        string petId = string.Empty;

        List<GameDropCtrl> drops = ServerDrops.Instance.CheckDrop(fd.dropBeans);

        RemoveCard(removeId);

        // When evolutionFlag is set, the new pet's instance id is taken from the first drop, so
        // dropBeans must then hold at least one entry; otherwise petId stays empty.
        if (fd.evolutionFlag)
        {
            petId = fd.dropBeans[0].insId;
        }

        // Gold is replaced with the server's total rather than reduced by money.
        ServerPlayer.Instance.data.gold = fd.gold;

        if (serverCardMegaCallBack != null)
        {
            serverCardMegaCallBack(fd.evolutionFlag, petId, removeId, drops);
        }
    }

    #endregion mega

    #region train

    public void TrainCard(int training_level, string id)
    {
        ServerHelper.Instance.CheckTrain(id, training_level, TrainCardHandler);
    }

    private void TrainCardHandler(Response res)
    {
        // The reply gives the trained stats and the player's new trp and gem totals, while gold
        // passes through unchanged. The card in dic is not touched here, only in
        // ConfirmTrainHandler.
        CheckTrainFeedBack fd = JsonUtil.DeserializeObject<CheckTrainFeedBack>(res.value);

        ServerPlayer.Instance.UpdatePlayer(fd.trp, fd.gem, ServerPlayer.Instance.data.gold);

        string cardId = res.args[0].ToString();
        // numType 1 adds to train1Count and 2 to train2Count; any other value changes neither.
        int numType = (int)res.args[1];
        if (numType == 1)
        {
            this.train1Count++;
        }
        else if (numType == 2)
        {
            this.train2Count++;
        }

        if (serverCheckTrainCardOKCallBack != null)
        {
            serverCheckTrainCardOKCallBack(cardId, fd.strength, fd.intelligence, fd.artifice);
        }
    }

    public void ConfirmTrain(string id)
    {
        ServerHelper.Instance.ConfirmTrain(id, ConfirmTrainHandler);
    }

    private void ConfirmTrainHandler(Response res)
    {
        ServerCardCtrl cardCtrl = JsonUtil.DeserializeObject<ServerCardCtrl>(res.value);

        // Only the three trained stats are copied from the reply into the stored card; its other
        // fields in the reply are ignored.
        dic[cardCtrl.id].intelligence = cardCtrl.intelligence;
        dic[cardCtrl.id].strength = cardCtrl.strength;
        dic[cardCtrl.id].artifice = cardCtrl.artifice;

        if (serverTrainOKCallBack != null)
        {
            serverTrainOKCallBack(cardCtrl.id);
        }
    }

    #endregion train

    #region resolve

    public void ResolveCards(List<string> args)
    {
        ServerHelper.Instance.RemovePet(args, ResolveCardsHandler);
    }

    private void ResolveCardsHandler(Response res)
    {
        // The reply body is the player's new trp total as plain text; int.Parse throws on anything
        // else.
        int newTrp = int.Parse(res.value);

        // The gain is taken before trp is overwritten: old 100 and reply 150 give offTrp 50, which
        // the event reports.
        int offTrp = newTrp - ServerPlayer.Instance.data.trp;

        ServerPlayer.Instance.data.trp = newTrp;

        string temp = res.args[0].ToString();

        string[] args = temp.Split('_');

        // Dictionary.Remove ignores ids not present, so an unknown id in the list is skipped
        // without error.
        foreach (var cardId in args)
        {
            dic.Remove(cardId);
        }

        if (serverResolveCardsOKCallBack != null)
        {
            serverResolveCardsOKCallBack(offTrp, args);
        }
    }

    #endregion resolve

    #region assembly

    public void AssemblyCard(string cardId)
    {
        ServerHelper.Instance.CombineCardChip(cardId, AssemblyCardHandler);
    }

    private void AssemblyCardHandler(Response res)
    {
        CardAsemblyFeedBack fd = JsonUtil.DeserializeObject<CardAsemblyFeedBack>(res.value);

        List<GameDropCtrl> tempDrops = ServerDrops.Instance.CheckDrop(fd.drop);

        // fd.drop.id is used as the chip id. A nonzero leftChipCount sets the new stack size,
        // while zero removes the chip from both cardChipList and chipDic. Either branch throws
        // KeyNotFoundException if the chip was never tracked.
        if (fd.leftChipCount != 0)
        {
            chipDic[fd.drop.id].count = fd.leftChipCount;
        }
        else
        {
            cardChipList.Remove(chipDic[fd.drop.id]);

            chipDic.Remove(fd.drop.id);
        }

        if (serverAssemblyCardOKCallBack != null)
        {
            // Only the first drop produced by CheckDrop is reported.
            serverAssemblyCardOKCallBack(tempDrops[0], fd.drop.id, fd.leftChipCount);
        }
    }

    #endregion assembly

    #region potential

    public void CheckPotentialCard(string id, int type)
    {
        ServerHelper.Instance.CheckPotential(id, type, CheckPotentialCardHandler);
    }

    public void CheckPotentialCardHandler(Response res)
    {
        CheckPotentialFeedBack fd = JsonUtil.DeserializeObject<CheckPotentialFeedBack>(res.value);

        // Gold, gems and the potential item count are set to server totals, not decremented. The
        // returned tempPt, tempPd and tempMd only reach the event; the card changes only when
        // ConfirmPotentialCardHandler runs.
        ServerPlayer.Instance.data.gold = fd.gold;
        ServerPlayer.Instance.data.gem = fd.gems;

        ServerItem.Instance.UpdateItemCount("it_ql002", fd.potentialItemCount);

        if (serverCheckPotentialCardOKCallBack != null)
        {
            serverCheckPotentialCardOKCallBack(fd.tempPt, fd.tempPd, fd.tempMd);
        }
    }

    public void ConfirmPotentialCard(string id)
    {
        ServerHelper.Instance.ConfirmPotential(id, ConfirmPotentialCardHandler);
    }

    public void ConfirmPotentialCardHandler(Response res)
    {
        ServerCardCtrl cardCtrl = JsonUtil.DeserializeObject<ServerCardCtrl>(res.value);

        // Copies pt, pRes and mRes from the reply into the stored card; no other field of the
        // reply is kept.
        dic[cardCtrl.id].pt = cardCtrl.pt;

        dic[cardCtrl.id].pRes = cardCtrl.pRes;
        dic[cardCtrl.id].mRes = cardCtrl.mRes;

        if (serverConfirmPotentialCardOKCallBack != null)
        {
            serverConfirmPotentialCardOKCallBack(cardCtrl.id);
        }
    }

    #endregion potential

    #region firstPet

    /// <summary>
    /// 选择第一个宠物
    /// </summary>
    /// <param name="petId"></param>
    public void ChooseFirstPet(string petId)
    {
        ServerHelper.Instance.ChooseFirstPet(petId, ChooseFirstPetHandler);
    }

    public void ChooseFirstPetHandler(Response res)
    {
        // On error nothing local changes and only the error event is raised.
        if (res.errorMsg != GameErrorType.NO_ERROR)
        {
            if (serverChooseFirstPetErrorCallBack != null)
            {
                serverChooseFirstPetErrorCallBack(res.errorMsg);
            }
        }
        else
        {
            DropCtrl dr = JsonUtil.DeserializeObject<DropCtrl>(res.value);

            // The single drop is wrapped in a list because CheckDrop takes a list; the
            // GameDropCtrl list it returns is not used here.
            List<DropCtrl> drops = new List<DropCtrl>();

            drops.Add(dr);

            ServerDrops.Instance.CheckDrop(drops);

            if (serverChooseFirstPetOKCallBack != null)
            {
                serverChooseFirstPetOKCallBack(dr.insId);
            }
        }
    }

    #endregion firstPet

    #region add and remove

    /// <summary>
    /// 添加卡牌
    /// </summary>
    /// <param name="Cards"></param>
    public void AddCard(ServerCardCtrl[] Cards)
    {
        // A null or empty array is a no-op. Unlike the single-card overload, cards added here keep
        // whatever skills array they arrived with, and dic must already exist from InitData.
        if (Cards == null || Cards.Length == 0)
        {
            return;
        }

        for (int i = 0; i < Cards.Length; i++)
        {
            dic.Add(Cards[i].id, Cards[i]);
        }
    }

    /// <summary>
    /// 添加一张卡牌
    /// </summary>
    /// <param name="card"></param>
    public void AddCard(ServerCardCtrl card)
    {
        // Adds the card, then builds its skill slots from the client card data: skillId[0] is
        // skipped and entries 1 to n fill slots 0 to n-1 with idx j and count 0. Four skill ids
        // fill all three slots; more than four overflow the array and throw
        // IndexOutOfRangeException, and fewer leave null slots. A duplicate id throws before any
        // slot is built.
        dic.Add(card.id, card);

        card.skills = new ServerSkillCtrl[3];

        string[] clientSkillDatas = ClientCardData.Instance.GetClientCardCtrl(card.cardId).skillId;
        for (int j = 1; j < clientSkillDatas.Length; j++)
        {
            card.skills[j - 1] = new ServerSkillCtrl();
            card.skills[j - 1].artId = clientSkillDatas[j];
            card.skills[j - 1].cardEntityId = card.id;
            card.skills[j - 1].idx = j;
            card.skills[j - 1].count = 0;
        }
    }

    public void RemoveCard(string id)
    {
        dic.Remove(id);
    }

    public void AddCardChip(string id, int count)
    {
        // A known chip gets the count added; a new one is created once and put into both chipDic
        // and cardChipList so the two stay in step.
        if (chipDic.ContainsKey(id))
        {
            chipDic[id].count += count;
        }
        else
        {
            ChipCtrl tempCtrl = new ChipCtrl();
            tempCtrl.chipId = id;
            tempCtrl.count = count;
            chipDic.Add(id, tempCtrl);
            cardChipList.Add(tempCtrl);
        }
    }

    #endregion add and remove

    #region orther

    public void Melt(Dictionary<string, string> dic)
    {
        // The parameter dic shadows the field; it is only passed on, while MeltHandler works on
        // the field dic.
        ServerHelper.Instance.Melt(dic, MeltHandler);
    }

    private void MeltHandler(Response res)
    {
        MeltFeedBack fd = JsonUtil.DeserializeObject<MeltFeedBack>(res.value);

        string args = res.args[0].ToString();

        // res.args[0] lists the melted card ids joined with '_'.
        string[] removeIds = args.Split('_');

        foreach (var removeId in removeIds)
        {
            dic.Remove(removeId);
        }

        // Crystal and exp seeds are added as amounts gained, unlike gold, which other handlers
        // overwrite with a server total.
        ServerPlayer.Instance.data.crystal += fd.crystal;

        foreach (var exp in fd.expSeedBeans)
        {
            ServerItem.Instance.AddExpSeedCount(exp.expType, exp.count);
        }

        if (serverMeltOKCallBack != null)
        {
            serverMeltOKCallBack(fd, removeIds);
        }
    }

    public void MeltDown(string id)
    {
        ServerHelper.Instance.MeltDown(id, MeltDownHandler);
    }

    private void MeltDownHandler(Response res)
    {
        string id = res.args[0].ToString();
        // The card stays in dic and only its advancement, level and exp are reset to 0; it must be
        // present or the lookup throws.
        ServerCardCtrl card = Instance.dic[id];
        card.advLevel = 0;
        card.level = 0;
        card.exp = 0;

        List<DropCtrl> tempDropList = JsonUtil.DeserializeObject<List<DropCtrl>>(res.value);

        List<GameDropCtrl> drops = ServerDrops.Instance.CheckDrop(tempDropList);

        if (serverMeltDownOKCallBack != null)
        {
            serverMeltDownOKCallBack(id, drops);
        }
    }

    public void Evolution(string id)
    {
        ServerHelper.Instance.Evolution(id, EvolutionHandler);
    }

    private void EvolutionHandler(Response res)
    {
        string preId = res.args[0].ToString();

        ServerCardCtrl card = JsonUtil.DeserializeObject<ServerCardCtrl>(res.value);

        // The evolved card is added as a new entry with fresh skill slots while the old one is
        // still present, since the cost lookups below read dic[preId].
        AddCard(card);
        Debug.Log("preId" + preId);
        Debug.Log(card.id);
        Debug.Log(dic[preId].idx);

        if (card.idx != 0)
        {
            // A nonzero idx moves team slot idx-1 to the new card id.
            ServerTeam.Instance.teams[card.idx - 1].cardId = card.id;
        }

        // The item id and counts come from ClientEvolution keyed by the old card's cardId; they
        // must be read before RemoveCard(preId), after which dic[preId] would throw.
        string needItemId = ClientEvolution.Instance.dic[dic[preId].cardId].itemId;

        int needItemCount = ClientEvolution.Instance.dic[dic[preId].cardId].itemNum;

        int needEvolutionItemCount = ClientEvolution.Instance.dic[dic[preId].cardId].evoNum;

        ServerItem.Instance.RemoveItemCount(needItemId, needItemCount);

        ServerItem.Instance.RemoveItemCount("it_jinhuajiaonang", needEvolutionItemCount);

        RemoveCard(preId);

        if (serverEvolutionOKCallBack != null)
        {
            serverEvolutionOKCallBack(preId, card.id);
        }
    }

    public void Advanced(string mainId, List<string> otherIds, int bundleCount)
    {
        ServerHelper.Instance.Advanced(mainId, otherIds, bundleCount, AdvancedHandler);
    }

    private void AdvancedHandler(Response res)
    {
        string mainId = res.args[0].ToString();

        // res.args[1] is "0" when no cards were consumed, otherwise the consumed ids joined with
        // '_'.
        string removeCard = res.args[1].ToString();

        int removeBundleCount = (int)res.args[2];

        // advLevel rises by exactly one per successful reply.
        dic[mainId].advLevel++;

        // The bullet entry is decremented by the count from res.args[2] and dropped from datas
        // when it reaches exactly 0; a missing entry throws KeyNotFoundException.
        ServerItem.Instance.datas[GameItemData.Instance.bullet].count -= removeBundleCount;

        if (ServerItem.Instance.datas[GameItemData.Instance.bullet].count == 0)
        {
            ServerItem.Instance.datas.Remove(GameItemData.Instance.bullet);
        }

        List<string> removeCards = new List<string>();

        if (!removeCard.Equals("0"))
        {
            string[] tempStr = removeCard.Split('_');
            for (int i = 0; i < tempStr.Length; i++)
            {
                dic.Remove(tempStr[i]);
                removeCards.Add(tempStr[i]);
            }
        }

        if (serverAdvancedOKCallBack != null)
        {
            serverAdvancedOKCallBack(mainId, removeCards, removeBundleCount);
        }
    }

    public void GetSkillList(string cardId, int index)
    {
        ServerHelper.Instance.GetSkillMainList(cardId, index, GetSklillListHandler);
    }

    private void GetSklillListHandler(Response res)
    {
        // The reply is a JSON list of skill ids, passed to subscribers without changing any stored
        // card.
        List<string> skills = JsonUtil.DeserializeObject<List<string>>(res.value);

        if (serverGetSkillListOKCallBack != null)
        {
            serverGetSkillListOKCallBack(skills);
        }
    }

    public void RefSkill(string cardId, int index, int gold)
    {
        ServerHelper.Instance.RefSkillMainList(cardId, index, gold, RefSkillHandler);
    }

    private void RefSkillHandler(Response res)
    {
        ResetSkillListFeedBack fd = JsonUtil.DeserializeObject<ResetSkillListFeedBack>(res.value);

        string cardId = res.args[0].ToString();

        int index = (int)res.args[1];

        int subGold = (int)res.args[2];

        // Gold drops by the amount in res.args[2], and the refresh count from the reply is stored
        // on slot index, which must already hold a ServerSkillCtrl.
        ServerPlayer.Instance.data.gold -= subGold;

        dic[cardId].skills[index].count = fd.count;

        if (serverRefSkillOKCallBack != null)
        {
            serverRefSkillOKCallBack(cardId, index, fd.count, fd.artLibIds);
        }
    }

    public void RotateSkill(string cardId, int index)
    {
        ServerHelper.Instance.RotateSkill(cardId, index, RotateSkillHandler);
    }

    private void RotateSkillHandler(Response res)
    {
        string id = res.args[0].ToString();

        int index = (int)res.args[1];

        // The cost row is found by the card's stage in GameCards and a one-based slot number, so
        // index 0 looks up slot 1.
        ClientResetSkillCostCtrl cost = ClientSkillReset.Instance.GetCost(GameCards.Instance.dic[id].stage, index + 1);

        int needItemCount = cost.costRecoverItem;
        // Reset items pay when at least needItemCount are held; otherwise gems are taken. For
        // example, needing 2 with 3 held removes 2 items, while needing 2 with 1 held subtracts
        // cost.costGems instead.
        if (ServerItem.Instance.datas.ContainsKey("it_jineng_chongzhi") && ServerItem.Instance.datas["it_jineng_chongzhi"].count >= needItemCount)
        {
            ServerItem.Instance.RemoveItemCount("it_jineng_chongzhi", needItemCount);
        }
        else if (cost != null)
        {
            ServerPlayer.Instance.data.gem -= cost.costGems;
        }

        if (serverRotateSkillOKCallBack != null)
        {
            // The reply's first and last characters are cut off, so a quoted "abc" becomes abc;
            // this happens only when a subscriber exists.
            string tempStr = res.value.Substring(1, res.value.Length - 2);
            serverRotateSkillOKCallBack(tempStr, needItemCount);
        }
    }

    public void ResetSkill(string cardId, int index, string skillId)
    {
        ServerHelper.Instance.ResetSkill(cardId, index, skillId, ResetSkillHandler);
    }

    private void ResetSkillHandler(Response res)
    {
        string cardId = res.args[0].ToString();

        int index = (int)res.args[1];

        string tempId = res.args[2].ToString();

        // The slot at index is replaced by a new level-1 skill whose idx is index+1; only the
        // refresh count is carried over from the old slot, which must not be null.
        ServerSkillCtrl skill = new ServerSkillCtrl();

        skill.artId = tempId;

        skill.level = 1;

        skill.cardEntityId = cardId;

        skill.count = dic[cardId].skills[index].count;

        skill.idx = index + 1;

        dic[cardId].skills[index] = skill;

        if (serverResetSkillOKCallBack != null)
        {
            serverResetSkillOKCallBack(cardId, index, tempId);
        }
    }

    public void CancelResetSkill(string cardId, int index)
    {
        ServerHelper.Instance.CancelResetSkill(cardId, index, CancelResetSkillHandler);
    }

    private void CancelResetSkillHandler(Response res)
    {
        // No local data changes on cancel; subscribers are only told the request finished.
        if (serverCancelResetSkillOKCallBack != null)
        {
            serverCancelResetSkillOKCallBack();
        }
    }

    public void UnLock(string cardId, int skillIndex)
    {
        ServerHelper.Instance.UnLockSkill(cardId, skillIndex, UnLockHandler);
    }

    private void UnLockHandler(Response res)
    {
        string cardId = res.args[0].ToString();

        int skillIndex = (int)res.args[1];

        // skillIndex from res.args[1] goes straight to SetSkillUnLock, which maps 0, 1 and 2 to
        // skillLocked2, skillLocked3 and skillLocked4.
        dic[cardId].SetSkillUnLock(skillIndex);

        if (serverUnLockSkillOKCallBack != null)
        {
            serverUnLockSkillOKCallBack(cardId, skillIndex);
        }
    }

    public void SkillRiseSegment(string cardId, string materialId)
    {
        ServerHelper.Instance.SkillRiseSegment(cardId, materialId, SkillRiseSegmentHandler);
    }

    public void SkillRiseSegmentHandler(Response res)
    {
        // The reply body is an integer passed to UpdatePlayer before any item is removed.
        ServerPlayer.Instance.UpdatePlayer(int.Parse(res.value.ToString()));

        string cardId = res.args[0].ToString();

        string materialId = res.args[1].ToString();

        ServerCardCtrl cardInstanceData = dic[cardId];

        // The section cost is keyed by the card's current initStar as a string and is read before
        // initStar is raised below, so the charge is for the step being taken.
        SkillSectionCtrl skillSectionData = ClientSkillSectionData.Ins.allSkillSectionsDic[cardInstanceData.initStar.ToString()];

        //这一步用于服务器清数据
        ServerItem.Instance.RemoveItemCount("it_shengduandan", skillSectionData.mainCount);
        ServerItem.Instance.RemoveItemCount(materialId, skillSectionData.natureCount);

        //这一步用于界面显示
        GameItemData.Instance.RemoveItemCount("it_shengduandan", skillSectionData.mainCount);
        GameItemData.Instance.RemoveItemCount(materialId, skillSectionData.natureCount);

        //客户端刷新
        cardInstanceData.initStar++;
        if (serverSkillRiseSegmentCallback != null)
        {
            serverSkillRiseSegmentCallback(cardId);
        }
    }

    public void InheritPet(string mainPetInsID, string deputyPetInsID)
    {
        ServerHelper.Instance.PetInherit(mainPetInsID, deputyPetInsID, InheritHandler);
    }

    public void InheritHandler(Response res)
    {
        Debug.Log("ServerRes:" + res.value);

        // The reply is the player's gold total (the inheritance costs gold), which UpdatePlayer sets. int.Parse throws if
        // it is not an integer.
        int playerTrp = int.Parse(res.value);

        // The inheritance item and amount come from ClientPetInherit's current inheritData, and
        // the card named in res.args[0] then leaves dic.
        ServerItem.Instance.RemoveItemCount(ClientPetInherit.Instance.inheritData.itemId, ClientPetInherit.Instance.inheritData.amount);

        instance.RemoveCard(res.args[0].ToString());

        ServerPlayer.Instance.UpdatePlayer(playerTrp);

        if (serverInheritPetOKCallBack != null)
        {
            serverInheritPetOKCallBack(res);
        }
    }

    #endregion orther
}
