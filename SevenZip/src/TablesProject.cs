/*
 * Client-side singletons that cache game state and send the matching server requests for pet
 * training slots, the eight-day sign-in and two-day login bonuses, reading mail, and equipment
 * upgrades, chips and crystals. Each public action passes its arguments to ServerHelper.Instance
 * along with a handler method. When the response arrives, the handler deserializes res.value with
 * JsonUtil, updates the cached collections and the player's gold or gems, and then raises an event
 * for listeners. Some handlers read the original request arguments back from res.args. Others read
 * fields that were stored before the request was sent, so a second request sent before the first
 * response arrives replaces those fields. The remaining classes are plain data records filled from
 * server responses.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the four training slots and the last trainer index, and turns start, end, speed-up,
/// slot-opening and trainer-refresh responses into events.
/// </summary>
public class ServerEducate {
    private static ServerEducate instance;
    /// <summary>
    /// Created on first access, and the constructor is private, so every caller shares one object
    /// and its trainers array.
    /// </summary>
    public static ServerEducate Instance {
        get {
            if (instance == null) {
                instance = new ServerEducate();
            }
            return instance;
        }
    }
    private ServerEducate() {

    }

    public delegate void ServerCallEducateErrorCallBack(GameErrorType _type);

    public delegate void ServerCallEducateOKCallBack(int eduValue);

    public delegate void ServerEndEducateErrorCallBack(GameErrorType _type);

    public delegate void ServerEndEducateOKCallBack(int index);

    public delegate void ServerOpenEducateLandErrorCallBack(string id);


    public delegate void ServerOpenEducateLandOKCallBack(string belongId, string id);

    /// <summary>
    /// Unlike the start and end callbacks, which receive a one-based slot index, this one is
    /// invoked with a zero-based index (see OpenEducateTrenchHandler).
    /// </summary>
    public delegate void ServerOpenTrenchOkCallBack(int index);

    public delegate void ServerStartEducateErrorCallBack(GameErrorType _type);


    public delegate void ServerStartEducateOKCallBack(int index);
      public event ServerStartEducateOKCallBack serverStartEducateOKCallBack;
        public event ServerStartEducateErrorCallBack serverStartEducateErrorCallBack;
        public event ServerOpenTrenchOkCallBack serverOpenTrenchOkCallBack;

        public event ServerEndEducateOKCallBack serverEndEducateOKCallBack;
        public event ServerEndEducateErrorCallBack serverEndEducateErrorCallBack;

        public event ServerOpenEducateLandOKCallBack serverOpenEducateLandOKCallBack;
        public event ServerOpenEducateLandErrorCallBack serverOpenEducateLandErrorCallBack;

        public event ServerCallEducateOKCallBack serverCallEducateOKCallBack;
        public event ServerCallEducateErrorCallBack serverCallEducateErrorCallBack;


    /*-----------------数据-------------*/

    //培养师数据
    public ServerCardTrainerCtrl[] trainers;
    /// <summary>
    /// Seeded by InitData, set to 1 after a successful start, and replaced by the server's
    /// pendingTrainerIdx after a trainer refresh.
    /// </summary>
    public int lastEdu;

    //临时数据
    /* --开始培养-- */

    public ServerEducateFeedBack feed;
    /*--服务器交互--*/

    //服务器交互

    /*--开始培养服务器交互--*/
    public void StartEducate(int index, string petId, int hour) {
        // The helper takes the pet id before the slot index, which is the reverse of this method's
        // parameter order.
        ServerHelper.Instance.StartPetTrain(petId, index, hour,
                                                 StartEducateHandler);
    }

    /// <summary>
    /// On NO_ERROR, the returned train record's one-based idx chooses the slot. For example, idx 3
    /// writes trainers[2] and GameEducate ctrls[2], so idx must fall within the four slots that
    /// InitData creates. Player gems and gold are replaced from the response. Any other error code
    /// leaves all state unchanged and only raises the error event.
    /// </summary>
    public void StartEducateHandler(Response res) {
      
        switch (res.errorMsg) {
            case GameErrorType.NO_ERROR:
                feed = JsonUtil.DeserializeObject<ServerEducateFeedBack>(res.value);
                int nowIndex = feed.train.idx;
                trainers[nowIndex - 1] = feed.train;
                ServerPlayer.Instance.UpdatePlayer(feed.gem, feed.gold);
                // A fresh game-side control is built from the same train record so the UI slot
                // matches the cached server slot.
                GameEducateCtrl ctrl = new GameEducateCtrl();
                ctrl.Init(feed.train);
                GameEducate.Instance.ctrls[nowIndex - 1] = ctrl;
                // The Contains check stops the pet id from being listed twice if the same pet is
                // started again.
                if (!GameEducate.Instance.trainingPetsList.Contains(ctrl.card.id.ToString()))
                {
                    GameEducate.Instance.trainingPetsList.Add(ctrl.card.id.ToString());
                }
              
                lastEdu = 1;
                if (serverStartEducateOKCallBack != null) {
                    serverStartEducateOKCallBack.Invoke(nowIndex);
                }
                break;
            default:
                if (serverStartEducateErrorCallBack != null)
                {
                    serverStartEducateErrorCallBack.Invoke(res.errorMsg);
                }
                break;
        }
    }

    /// <summary>
    /// The response is handled by EndEducateHandler, which recovers the slot from res.args[0].
    /// </summary>
    public void EndEducate(int index) {
        ServerHelper.Instance.EndPetTrain(index, EndEducateHandler);
    }

    /// <summary>
    /// On an error code it raises the error event and returns before touching any state. Otherwise
    /// the finished card data and the one-based slot index go to DoTrainOver.
    /// </summary>
    public void EndEducateHandler(Response res) {
        if (res.errorMsg != GameErrorType.NO_ERROR) {
            if (serverEndEducateErrorCallBack != null) {
                serverEndEducateErrorCallBack.Invoke(res.errorMsg);
            }
            return;
        }
        ServerEducateEndFeedBack obj = JsonUtil.DeserializeObject<ServerEducateEndFeedBack>(res.value);

        // This is an unboxing cast, so args[0] must hold a boxed int. Any other numeric type would
        // throw InvalidCastException.
        int index=(int)res.args[0];
        DoTrainOver(obj, index);

    }

    /// <summary>
    /// Finishes a slot at once through a separate server call. Its handler shares the same
    /// end-of-training path as EndEducate.
    /// </summary>
    public void AccelerateTrain(int index) {
        ServerHelper.Instance.EndPetOnce(index, AccelerateTrainHandler);
    }

    /// <summary>
    /// Charges the speed-up price locally, counts the speed-up in trainHaltCount, and then runs the
    /// normal end-of-training update.
    /// </summary>
    public void AccelerateTrainHandler(Response res) {
        ServerEducateEndFeedBack obj = JsonUtil.DeserializeObject<ServerEducateEndFeedBack>(res.value);
        int index=(int)res.args[0];
        int costGems=ClientEducate.Instance.GetAddSpeedTrinPrice(8);
        // The compound assignment updates data.gem first, and its new value is what gets passed.
        // For example, with 100 gems and a cost of 20, data.gem becomes 80 and UpdatePlayer
        // receives 80.
        ServerPlayer.Instance.UpdatePlayer(ServerPlayer.Instance.data.gem-=costGems,ServerPlayer.Instance.data.gold);
        ServerPlayer.Instance.data.trainHaltCount++;
        DoTrainOver(obj, index);
    }

    /// <summary>
    /// Copies ten stats from the returned card into the cached ServerCard control, then pushes them
    /// into the game card through InitData. Both dictionaries are keyed by the card id string and
    /// throw KeyNotFoundException if the card is absent. It then moves the slot's control into the
    /// UI's temporary array in a READY state, and finally raises the end OK event with the
    /// one-based index.
    /// </summary>
    private void DoTrainOver(ServerEducateEndFeedBack endFeed, int index) {
        ServerCardCtrl cardCtrl = ServerCard.Instance.dic[endFeed.card.id.ToString()];
        GameCardCtrl cardUpdateCtrl = GameCards.Instance.dic[endFeed.card.id.ToString()];
        cardCtrl.exp = endFeed.card.exp;
        cardCtrl.level = endFeed.card.level;
        cardCtrl.star = endFeed.card.star;
        cardCtrl.strength = endFeed.card.strength;
        cardCtrl.intelligence = endFeed.card.intelligence;
        cardCtrl.artifice = endFeed.card.artifice;
        cardCtrl.mRes = endFeed.card.mRes;
        cardCtrl.pRes = endFeed.card.pRes;
        cardCtrl.pt = endFeed.card.pt;
        cardCtrl.idx = endFeed.card.idx;
        cardUpdateCtrl.InitData(cardCtrl);

        // The clone is taken before the slot is set to null, so the copy survives for
        // tempEducateCtrls while the live slot is emptied.
        GameEducateCtrl gameEducateCtrl = (GameEducateCtrl)GameEducate.Instance.ctrls[index - 1].Clone();
        GameEducate.Instance.ctrls[index - 1] = null;
        if (GameEducate.Instance.trainingPetsList.Contains(gameEducateCtrl.card.id))
        {
            GameEducate.Instance.trainingPetsList.Remove(gameEducateCtrl.card.id);
        }
        // Resets the remaining time to the full duration in seconds. For example, 8 training hours
        // gives 8 * 3600 = 28800.
        gameEducateCtrl.leftTime = gameEducateCtrl.trainHours * 60 * 60;
        gameEducateCtrl.state = EducateQueueState.READY;


        GameUI_Ctrl_PetEducate.instance.tempEducateCtrls[index - 1] = gameEducateCtrl;

        if (serverEndEducateOKCallBack != null) {
            serverEndEducateOKCallBack.Invoke(index);
        }
    }

    /// <summary>
    /// The response goes to OpenEducateTrenchHandler, which rewrites every trainer the server
    /// returns.
    /// </summary>
    public void OpenTrainTrench(int index) {
        ServerHelper.Instance.OpenTrainTrench(index, OpenEducateTrenchHandler);
    }

    public ServerEducateAllFeedBack feedAll;

    /// <summary>
    /// On success the server sends the full trainer list. Each record is written at slot idx - 1,
    /// and slots missing from the list keep their old value. The index is parsed from args[0]
    /// through ToString, so any boxed numeric type works here. Gems come from the response and gold
    /// is kept. Error codes are ignored and raise no event.
    /// </summary>
    public void OpenEducateTrenchHandler(Response res) {
        switch (res.errorMsg) {
            case GameErrorType.NO_ERROR:

                feedAll = JsonUtil.DeserializeObject<ServerEducateAllFeedBack>(res.value);
                for (int i = 0; i < feedAll.train.Length; i++) {
                    trainers[feedAll.train[i].idx - 1] = feedAll.train[i];
                }
                int nowIndex = Int32.Parse(res.args[0].ToString());
                ServerPlayer.Instance.UpdatePlayer(feedAll.gems, ServerPlayer.Instance.data.gold);
                if (serverOpenTrenchOkCallBack != null) {
                    // Converts to zero-based before notifying. For example, opening slot 2 invokes
                    // the callback with 1.
                    serverOpenTrenchOkCallBack.Invoke(nowIndex - 1);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// No arguments are sent. The server decides the new pending trainer, and its index comes back
    /// in the response.
    /// </summary>
    public void RefreshPetTrainer() {
        ServerHelper.Instance.RefreshPetTrainer(RefreshPetTrainerHandler);
    }

    /// <summary>
    /// On success it stores pendingTrainerIdx in lastEdu, updates gems while keeping gold, and
    /// passes lastEdu to the OK event. Any other error code raises the error event.
    /// </summary>
    public void RefreshPetTrainerHandler(Response res) {
        
        switch (res.errorMsg) {
            case GameErrorType.NO_ERROR:
                // This local variable hides the feed field, so the field keeps the last
                // start-training response.
                EducateCallFeedBack feed = JsonUtil.DeserializeObject<EducateCallFeedBack>(res.value);

                lastEdu = feed.pendingTrainerIdx;
                ServerPlayer.Instance.UpdatePlayer(feed.gems, ServerPlayer.Instance.data.gold);
                if (serverCallEducateOKCallBack != null) {
                    serverCallEducateOKCallBack.Invoke(lastEdu);
                }
                break;
            default:
                if (serverCallEducateErrorCallBack != null)
                {
                    serverCallEducateErrorCallBack.Invoke(res.errorMsg);
                }
                break;
        }
    }

    //服务器交互流程

    public void InitData(ServerCardTrainerCtrl[] tras, int lastEdu) {
        // Always allocates four slots, whatever the length of tras. Each record lands at idx - 1,
        // so an idx outside 1 to 4 throws. A repeated idx overwrites the earlier record, slots
        // with no record stay null, and a null tras throws NullReferenceException in the foreach.
        trainers = new ServerCardTrainerCtrl[4];
        foreach (var tra in tras) {
            trainers[tra.idx - 1] = tra;
        }
        this.lastEdu = lastEdu;
    }
}
/// <summary>
/// Plain record of one training entry. edt starts at -1 and keeps that value when deserialization
/// does not set it.
/// </summary>
public class ServerEducateCtrlData
{
    public int edt = -1;
    public int grade;
    public int last_update_time;
    public string card_id;//训练的宠物id
    public float rate;//概率系数
    public int finish_countdown;//训练结束时间
    public int expptm;//额外给予经验
    public int hours;//训练的小时数
}
/// <summary>
/// Holds the sign-in and two-day login bonus state and recomputes both activity reminder dots
/// whenever that state changes.
/// </summary>
public class ServerEight {
    public event EightAwardOkCallBack eightAwardOkCallBack;
    public event TwoDayAwardOkCallBack twoDayAwardOkCallBack;
    private static ServerEight instance;
    private ServerEight() {

    }
    /// <summary>
    /// True once today's sign-in reward has been claimed. It feeds SetEightAwardReminderState.
    /// </summary>
    public bool ifTodayHasAward;
    public EightTwoCtrl twoDayBonus;
    public List<EightDayCtrl> freshmanBonusList;
    public List<GameDropCtrl> oneDayServerDrops;//一天签到获得的物品
    public List<GameDropCtrl> twoDayServerDrops;//连续两天登录奖励获得的物品
    public static ServerEight Instance {
        get
        {
            if (instance == null)
            {
                instance = new ServerEight();
            }
            return instance;
        }
    }
    //初始化数据
    public void InitData(ServerPlayerDataFeedBack feed)
    {
        // The lists are assigned by reference, so later Adds here also change the feedback
        // object's list. Both reminders are recomputed from the new values.
        ifTodayHasAward = feed.awardTodayFreshmanBonus;
        twoDayBonus = feed.twoDayBonus;
        freshmanBonusList = feed.freshmanBonusList;
        SetEightAwardReminderState();
        SetTwoDayRminderState();
    }
    /// <summary>
    /// Same effect as the feedback overload, but takes the three values directly.
    /// </summary>
    public void InitData(bool ifTodayHas, EightTwoCtrl twoDay, List<EightDayCtrl> freshmanBonus)
    {
        ifTodayHasAward = ifTodayHas;
        twoDayBonus = twoDay;
        freshmanBonusList = freshmanBonus;
        SetEightAwardReminderState();
        SetTwoDayRminderState();
    }
    //每日签到
    public void EightAward(int position)
    {
        // The position is sent to the server and read back from res.args[0] in the handler.
        ServerHelper.Instance.EightDayAward(position, EightAwardHandler);
    }
    /// <summary>
    /// On success it converts the returned drops and applies them, marks today as claimed, and
    /// recomputes the reminder, which then turns off. It appends the new bonus entry, moving the
    /// list count toward the limit of 8, and passes the position and bonus flag to listeners. Error
    /// codes are ignored without an event.
    /// </summary>
    private void EightAwardHandler(Response res)
    {
        switch (res.errorMsg)
        {
            case GameErrorType.NO_ERROR:
                ServerEightCtrl data = JsonUtil.DeserializeObject<ServerEightCtrl>(res.value);
                oneDayServerDrops = ServerDrops.Instance.CheckDrop(data.drop);
                GameDrop.Instance.CheckDrop(oneDayServerDrops);
                ifTodayHasAward = true;
                SetEightAwardReminderState();
                int index = (int)res.args[0];
                freshmanBonusList.Add(data.bonus);
                if (eightAwardOkCallBack != null)
                {
                    eightAwardOkCallBack.Invoke(index, data.bonus.flag);
                }
                break;
            default:
                break;
        }
    }
    //每日签到小红点
    public void SetEightAwardReminderState()
    {
        // The dot turns on only when all three conditions hold: today's reward is unclaimed, fewer
        // than 8 entries exist, and the player's level has reached the activity's open level. For
        // example, with 7 entries, level 10 and an open level of 5, it is on. After claiming, or
        // with 8 entries, it is off.
        int limitLevel = ClientLevelUpData.Instance.GetOpenLevel(GameUIType.Game_Activity_Eight);
        if (!ifTodayHasAward && freshmanBonusList.Count < 8 && ServerPlayer.Instance.data.level >= limitLevel)
        {
            GameUI_MainManager.SetRemindState(RemindType.Activity, RemindCtrlType.Eight, true);
        }
        else
        {
            GameUI_MainManager.SetRemindState(RemindType.Activity, RemindCtrlType.Eight, false);
        }
    }
    //连续两天登录小红点
    public void SetTwoDayRminderState()
    {
        // The dot is on only when the login count is exactly 2 and the bonus has not yet been
        // awarded.
        if (twoDayBonus.twoDayCount == 2 && !twoDayBonus.awardTwoDayBonus)
        {
            GameUI_MainManager.SetRemindState(RemindType.Activity, RemindCtrlType.TwoDay, true);
        }
        else
        {
            GameUI_MainManager.SetRemindState(RemindType.Activity, RemindCtrlType.TwoDay, false);
        }
    }
    //领取两天登录奖励
    public void TwoDayAward(string petId)
    {
        // The chosen pet id is sent with the claim request.
        ServerHelper.Instance.EightTwoDayAward(petId, TwoDayAwardHandler);
    }
    /// <summary>
    /// Logs the raw response before checking the error code. On success it applies the drops,
    /// forces the count to 2 and marks the bonus awarded, which turns the reminder off. It then
    /// shows the drops under the GameUI_TwoDay panel before raising the event.
    /// </summary>
    private void TwoDayAwardHandler(Response res)
    {
        Debug.Log("连续两天登陆的奖励:" + res.value);
        switch (res.errorMsg)
        {
            case GameErrorType.NO_ERROR:
                List<DropCtrl> data = JsonUtil.DeserializeObject<List<DropCtrl>>(res.value);
                twoDayServerDrops = ServerDrops.Instance.CheckDrop(data);
                GameDrop.Instance.CheckDrop(twoDayServerDrops);
                twoDayBonus.twoDayCount = 2;
                twoDayBonus.awardTwoDayBonus = true;
                SetTwoDayRminderState();
                GameTools.ShowDrops(twoDayServerDrops, GameUI_TwoDay.Ins.transform);
                if (twoDayAwardOkCallBack != null)
                {
                    twoDayAwardOkCallBack.Invoke();
                }
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// index is the position that was sent with the sign-in request, and id is the flag of the new
    /// bonus entry.
    /// </summary>
    public delegate void EightAwardOkCallBack(int index,string id);
    public delegate void TwoDayAwardOkCallBack();

}
/// <summary>
/// Shape of a sign-in response: the dropped items plus the new bonus entry that gets appended to
/// freshmanBonusList.
/// </summary>
public class ServerEightCtrl {
    public List<DropCtrl> drop;
    public EightDayCtrl bonus;
}
/// <summary>
/// Keeps the mail list given to InitData by reference in the field named dic. Reading a mail claims
/// its attachments.
/// </summary>
public class ServerEmail {
    private static ServerEmail instance;
    public List<ServerEmailInfoCtrl> dic;
    public delegate void ServerEmailReadCallBack(string emailId,List<GetItemCtrl> drop);
    public event ServerEmailReadCallBack serverEmailReadCallBack;
    private ServerEmail()
    {

    }
    public static ServerEmail Instance {
        get {
            if (instance == null) {
                instance = new ServerEmail();
            }
            return instance;
        }
    }

    public void InitData (List<ServerEmailInfoCtrl> list) {
        dic = list;
    }

    public void EmailRead (string emailId) {
        ServerHelper.Instance.EmailSetRead (emailId, EmailReadHandler);
    }

    /// <summary>
    /// Does not check res.errorMsg. The email id comes from args[0] through a string cast, and any
    /// drops are applied to the player before being converted into display entries.
    /// </summary>
    public void EmailReadHandler (Response res) {
        List<DropCtrl> l = JsonUtil.DeserializeObject<List<DropCtrl>> (res.value);
        string str = (string)res.args[0];
        List<GetItemCtrl> list = new List<GetItemCtrl>();
        // With a null or empty drop list, the listeners receive the empty list created above
        // rather than null.
        if (l != null && l.Count > 0) {
            List<GameDropCtrl> gameDrops = ServerDrops.Instance.CheckDrop(l);
            GameDrop.Instance.CheckDrop (gameDrops);
            list = GameTools.GetShowList (gameDrops);
        }
        if (serverEmailReadCallBack != null) {
            serverEmailReadCallBack.Invoke(str,list);
        }
    }
}
/// <summary>
/// Keeps equipment by id, plus chips held both as a list and as a dictionary keyed by chipId. Every
/// method here that adds or removes a chip updates both collections so they share the same ChipCtrl
/// objects.
/// </summary>
public class ServerEquipment {
    public event ServerUpdateEquipOKCallBack serverUpdateEquipOKCallBack;
    public event ServerDemoteEquipmentOKCallBack serverDemoteEquipmentOKCallBack;
    public event ServerAutoDemoteEquipmentOKCallBack serverAutoDemoteEquipmentOKCallBack;
    public event ServerResolveEquipmentOKCallBack serverResolveEquipmentOKCallBack;
    public event ServerAssemblyEquipmentOKCallBack serverAssemblyEquipmentOKCallBack;
    public event ServerIdentifyEquipmentOkCallBack serverIdentifyEquipmentOkCallBack;
    public event ServerRefineEquipmentOkCallBack serverRefineEquipmentOkCallBack;
    public event UnLockCrystalOKCallBack unLockCrystalOKCallBack;
    public event InstallCrystalOKCallBack installCrystalOKCallBack;
    public event UnstallCrystalOKCallBack unstallCrystalOKCallBack;
    public Dictionary<string, ServerEquipmentCtrl> dic;
    public List<ChipCtrl> equipChipList;
    public Dictionary<string, ChipCtrl> chipDic;
    public int nowOpenCount;

    private static ServerEquipment instance;
    public static ServerEquipment Instance {
        get {
            if (instance == null) {
                instance = new ServerEquipment();
            }
            return instance;
        }
    }
    private ServerEquipment()
    {

    }
    /*---------------------回调函数-------------*/

    public delegate void ServerAssemblyEquipmentOKCallBack(GameDropCtrl drop, string chipId, int count);

    public delegate void ServerAutoDemoteEquipmentOKCallBack(string id, int money);

    public delegate void ServerDemoteEquipmentOKCallBack(string id);
    public delegate void ServerIdentifyEquipmentOkCallBack(ServerEquipmentIdentifyFeedBack res);
    public delegate void ServerRefineEquipmentOkCallBack(ServerEquipmentIdentifyFeedBack res);
    public delegate void ServerResolveEquipmentOKCallBack(string[] ids);
    public delegate void ServerUpdateEquipOKCallBack(string id);
    /*-------------数据------------*/
    public void InitData (List<ServerEquipmentCtrl> equipments) {
        // Rebuilds the dictionary from scratch. Items with a nonzero teamIndex are also placed
        // into that team's slot from the equipment config position. For example, teamIndex 2 and
        // position 3 go to teams[1].equipment[2], so ServerTeam teams must already be filled. A
        // duplicate id throws ArgumentException.
        dic = new Dictionary<string, ServerEquipmentCtrl>();
        foreach (var item in equipments) {
            if (item.teamIndex != 0) {
                int equipIndex = ClientEquipment.Instance.GetEquipCtrl (item.equipmentId).position;
                ServerTeam.Instance.teams[item.teamIndex - 1].equipment[equipIndex - 1] = item;
            }
            dic.Add (item.id, item);
        }
    }
    public void InitChipData(List<ChipCtrl> _equipChipList) {
        equipChipList = _equipChipList;
        // A null list is replaced by an empty one, so later Add and Remove calls on equipChipList
        // work. A duplicate chipId below throws.
        if (equipChipList == null) {
            equipChipList = new List<ChipCtrl>();
        }
        chipDic = new Dictionary<string, ChipCtrl>();
        foreach (ChipCtrl ctrl in equipChipList) {
            chipDic.Add(ctrl.chipId, ctrl);
        }
    }
    /*------------事件-----------*/
    public void ServerUpdateEquip (string id, bool isGems) {
        ServerHelper.Instance.UpgrateEquipment (id, isGems, ServerUpdateEquipHandler);
    }

    /// <summary>
    /// Shared by manual and automatic upgrades. It copies the cooldown and fatigue values, updates
    /// gems and gold, and sets the new strength level by the returned id. It raises the event, then
    /// reports repeatCount to achievements only when it is above zero.
    /// </summary>
    private void ServerUpdateEquipHandler (Response res) {
        ServerUpgrateEquipmentFeedBack feed = JsonUtil.DeserializeObject<ServerUpgrateEquipmentFeedBack> (res.value);
        ServerPlayer.Instance.data.equipment_strength_cooldown = feed.cooldown;
        ServerPlayer.Instance.data.equipment_strength_tired = feed.tired;
        ServerPlayer.Instance.UpdatePlayer (feed.gems, feed.gold);
        // Instance is this same singleton, so this is the same dictionary as dic.
        Instance.dic[feed.id].strengthLevel = feed.strengthLevel;
        if (serverUpdateEquipOKCallBack != null) {
            serverUpdateEquipOKCallBack.Invoke(feed.id);
        }
        if (feed.repeatCount > 0) {
            ServerQuest.Instance.AchieveUpDate(AchieveType.UpdateEquip, feed.repeatCount);
        }
    }

    /// <summary>
    /// Reuses the manual upgrade handler, which reads repeatCount to credit multiple upgrades at
    /// once.
    /// </summary>
    public void ServerAutoUpdateEquipment (string id) {
        ServerHelper.Instance.UpgrateEquipmentAuto(id, ServerUpdateEquipHandler);

    }
    #region 装备降级
    public void DemoteEquipment (string equipmentId) {
        ServerHelper.Instance.DowngrateEquipment(equipmentId, DemoteEquipmentHandler);
    }
    private void DemoteEquipmentHandler(Response res) {
        ServerDownEquipmentFeedBack feed = JsonUtil.DeserializeObject<ServerDownEquipmentFeedBack>(res.value);
        // Gold is overwritten directly on data rather than through UpdatePlayer, unlike the
        // upgrade path.
        ServerPlayer.Instance.data.gold = feed.gold;
        dic[feed.id].strengthLevel = feed.strengthLevel;
        if (serverDemoteEquipmentOKCallBack != null) {
            serverDemoteEquipmentOKCallBack.Invoke(feed.id);
        }
    }
    /// <summary>
    /// 一键降级
    /// </summary>
    /// <param name="equipmentId"></param>
    public void AutoDemoteEquipment (string equipmentId) {
        ServerHelper.Instance.AutoDemoteEquipment(equipmentId, AutoDemoteEquipmentHandler);
    }
    /// <summary>
    /// res.value is the new gold total as integer text, and cost is the new total minus the old
    /// one. For example, going from 500 to 800 passes 300 to listeners. The equipment's strength
    /// level is set to 0, below the record's default of 1.
    /// </summary>
    private void AutoDemoteEquipmentHandler(Response res) {
        int gold = int.Parse(res.value);
        int cost = gold - ServerPlayer.Instance.data.gold;
        ServerPlayer.Instance.data.gold = gold;
        string id = res.args[0].ToString();
        dic[id].strengthLevel = 0;
        if (serverAutoDemoteEquipmentOKCallBack != null) {
            serverAutoDemoteEquipmentOKCallBack.Invoke(id, cost);
        }
    }
    #endregion
    #region  装备分解
    public void ServerResolveEquipment (List<string> ids) {
        // The handler splits args[0] on '_', so the ids must reach it joined by underscores.
        ServerHelper.Instance.RemoveEquipment(ids, ServerResolveEquipmentHandler);
    }

    /// <summary>
    /// Gold is replaced from the response. Dictionary.Remove returns false instead of throwing for
    /// an id that is not present, so unknown ids are skipped. Listeners receive the split id array.
    /// </summary>
    private void ServerResolveEquipmentHandler(Response res) {
        int gold = int.Parse(res.value);
        ServerPlayer.Instance.data.gold = gold;
        string id = res.args[0].ToString();
        string[] strs = id.Split(new char[] { '_' });
        foreach (string str in strs) {
            dic.Remove(str);
        }
        if (serverResolveEquipmentOKCallBack != null) {
            serverResolveEquipmentOKCallBack.Invoke(strs);
        }
    }
    #endregion
    #region 装备合成
    public void ServerAssemblyEquipment (string chipId) {
        ServerHelper.Instance.ComblineEquipmentChip(chipId, ServerAssemblyEquipmentHandler);
    }

    /// <summary>
    /// The drop id doubles as the chip key. If chips remain, the count is updated. If none remain,
    /// the chip is removed from both collections. Listeners receive the first converted drop. For
    /// example, leftChipCount 3 sets the count to 3, while 0 removes the chip.
    /// </summary>
    private void ServerAssemblyEquipmentHandler(Response res) {
        EquipmentAsemblyFeedBack assFeed = JsonUtil.DeserializeObject<EquipmentAsemblyFeedBack> (res.value);
        List<GameDropCtrl> ls = ServerDrops.Instance.CheckDrop(assFeed.drop);
        if (assFeed.leftChipCount != 0) {
            chipDic[assFeed.drop.id].count = assFeed.leftChipCount;
        } else {
            equipChipList.Remove (chipDic[assFeed.drop.id]);
            chipDic.Remove (assFeed.drop.id);
        }
        if (serverAssemblyEquipmentOKCallBack != null) {
            serverAssemblyEquipmentOKCallBack.Invoke(ls[0],assFeed.drop.id,assFeed.leftChipCount);
        }
    }
    #endregion
    #region 装备鉴定
    public string identifyCostItemId;
    public string identifyEquipmentId;
    /// <summary>
    /// Stores both ids in fields because the handler reads them from there rather than from
    /// res.args.
    /// </summary>
    public void ServerIdentifyEquip(string equipmentId, string costId) {
        identifyCostItemId = costId;
        identifyEquipmentId = equipmentId;
        ServerHelper.Instance.EquipIdentify(equipmentId, ServerIdentifyEquipmentHandler);
    }

    /// <summary>
    /// Updates gold, consumes one unit of the stored cost item, and copies the four plus values
    /// onto the equipment recorded at request time.
    /// </summary>
    public void ServerIdentifyEquipmentHandler(Response res) {
        ServerEquipmentIdentifyFeedBack feed = JsonUtil.DeserializeObject<ServerEquipmentIdentifyFeedBack> (res.value);
        ServerPlayer.Instance.UpdatePlayer(feed.gold);
        ServerItem.Instance.RemoveItemCount(identifyCostItemId,1);
        ServerEquipmentCtrl ctrl = dic[identifyEquipmentId];
        ctrl.plusExp = feed.exp;
        ctrl.plusLevel = feed.level;
        ctrl.plusValue = feed.value;
        ctrl.plusType = feed.type;
            if(serverIdentifyEquipmentOkCallBack != null) {
                serverIdentifyEquipmentOkCallBack.Invoke(feed);
            }
        }
        #endregion
    #region 装备回收
    //升级的装备
    public string refineEquipmentId;
    //使用的装备
    public string refineEquipsStr;
    //使用的碎片
    public string refineChipsStr;
    /// <summary>
    /// equipsStr and chipsStr are underscore-joined ids of what gets consumed. They are kept in
    /// fields for the handler.
    /// </summary>
    public void ServerRefineEquip(string equipmentId, string equipsStr, string chipsStr) {
        refineEquipmentId = equipmentId;
        refineEquipsStr = equipsStr;
        refineChipsStr = chipsStr;
        ServerHelper.Instance.EquipRefine(equipmentId, equipsStr, chipsStr, ServerRefineEquipmentHandler);
    }
    /// <summary>
    /// Copies the plus values onto the stored equipment, then removes each consumed equipment id
    /// and chip. Each loop stops at the first empty piece. For example, "a_b" removes a and b, an
    /// empty string removes nothing, and "a__b" removes only a. A chip id missing from chipDic
    /// throws KeyNotFoundException.
    /// </summary>
    public void ServerRefineEquipmentHandler(Response res) {
        ServerEquipmentIdentifyFeedBack feed = JsonUtil.DeserializeObject<ServerEquipmentIdentifyFeedBack>(res.value);
        ServerPlayer.Instance.UpdatePlayer(feed.gold);
        ServerEquipmentCtrl ctrl = dic[refineEquipmentId];
        ctrl.plusExp = feed.exp;
        ctrl.plusLevel = feed.level;
        ctrl.plusValue = feed.value;
        ctrl.plusType = feed.type;
    

        string[] deleteEquipids = refineEquipsStr.Split('_');
        foreach (string s in deleteEquipids)
        {
            if (string.IsNullOrEmpty(s))
            {
                break;
            }
            else
            {
                dic.Remove(s);
            }
        }
        string[] deleteChips = refineChipsStr.Split('_');
        foreach (string s in deleteChips)
        {
            if (string.IsNullOrEmpty(s))
            {
                break;
            }
            else
            {
                equipChipList.Remove(chipDic[s]);
                chipDic.Remove(s);
            }
        }
        if (serverRefineEquipmentOkCallBack != null)
        {
            serverRefineEquipmentOkCallBack.Invoke(feed);
        }
    }
    #endregion
    #region 添加装备
    public void AddEquipment(ServerEquipmentCtrl[] Equipments) {
        // A null or empty array does nothing. Otherwise each id is added, and a duplicate throws
        // ArgumentException.
        if(Equipments == null || Equipments.Length == 0) {
            return;
        }
        for (int i = 0; i < Equipments.Length; i++) {
            dic.Add(Equipments[i].id, Equipments[i]);
        }
    }

    public void AddEquipment(ServerEquipmentCtrl equipment) {
         dic.Add(equipment.id, equipment);
    }

    /// <summary>
    /// An existing chip has its count raised, for example from 2 to 5 when adding 3. A new chip
    /// gets one ChipCtrl shared by the dictionary and the list.
    /// </summary>
    public void AddEquipmentChip(string id, int count) {
        if (chipDic.ContainsKey(id)) {
            chipDic[id].count += count;
        }else {
            ChipCtrl c = new ChipCtrl();
            c.chipId = id;
            c.count = count;
            chipDic.Add(id, c);
            equipChipList.Add(c);
        }
    }
    #endregion

    #region crystal
    public delegate void UnLockCrystalOKCallBack(string equipmentId, int index);
    public delegate void InstallCrystalOKCallBack(string equipmentId, int index,string crystalId);
    public delegate void UnstallCrystalOKCallBack(string equipmentId, int index,string crystalId);
    /// <summary>
    /// Unlocks the crystal.
    /// </summary>
    /// <param name="equipmentId">Equipment identifier.</param>
    /// <param name="index">Index.</param>
    public void UnLockCrystal(string equipmentId, int index) {
        ServerHelper.Instance.TrepanningCrystal(equipmentId, index, UnLockCrystalHandler);
    }

    /// <summary>
    /// Consumes the configured drilling item, in the count the crystal config gives for this slot
    /// index. It creates the equipment's slot list on first use, then appends an empty slot with
    /// this index and no crystal id.
    /// </summary>
    private void UnLockCrystalHandler(Response res) {
        string equipId = res.args[0].ToString();
        int index = int.Parse(res.args[1].ToString());
        ServerItem.Instance.RemoveItemCount(ClientBaseConfig.Instance.data.dakongshi, ClientCrystal.Instance.GetdakongCount(index.ToString()));
        if (!ServerCrystal.Instance.equipmentCrystalInfo.ContainsKey(equipId)) {
            ServerCrystal.Instance.equipmentCrystalInfo.Add(equipId, new List<ServerEquipmentCrystalInfo>());
        }
        ServerEquipmentCrystalInfo info = new ServerEquipmentCrystalInfo();
        info.index = index;
        ServerCrystal.Instance.equipmentCrystalInfo[equipId].Add(info);
        if (unLockCrystalOKCallBack != null) {
            unLockCrystalOKCallBack.Invoke(equipId, index);
        }
    }

    /// <summary>
    /// Installs the crystal.
    /// </summary>
    /// <param name="equipmentId">Equipment identifier.</param>
    /// <param name="index">Index.</param>
    /// <param name="crystalId">Crystal identifier.</param>
    public void InstallCrystal(string equipmentId, int index, string crystalId) {
        ServerHelper.Instance.InstallCrystal(equipmentId, index, crystalId, InstallCrystalHandler);
    }

    /// <summary>
    /// Takes one crystal from stock and writes its id into the slot whose index matches. The
    /// equipment's slot list must already exist, or the lookup throws KeyNotFoundException.
    /// </summary>
    private void InstallCrystalHandler(Response res) {
        string euqipId = res.args[0].ToString();
        int index = int.Parse(res.args[1].ToString());
        string crystalId = res.args[2].ToString();
        ServerCrystal.Instance.dic[crystalId].count--;
        List<ServerEquipmentCrystalInfo> infos = ServerCrystal.Instance.equipmentCrystalInfo[euqipId];
        for (int i = 0; i < infos.Count; i++) {
            if (infos[i].index == index) {
                infos[i].id = crystalId;
                infos[i].index = index;
            }
        }
        if (installCrystalOKCallBack != null) {
            installCrystalOKCallBack.Invoke(euqipId, index, crystalId);
        }
    }

    /// <summary>
    /// Unstalls the crystal.
    /// </summary>
    /// <param name="equipmentId">Equipment identifier.</param>
    /// <param name="index">Index.</param>
    public void UnstallCrystal(string equipmentId, int index) {
        ServerHelper.Instance.UnstallCrystal(equipmentId, index, UnstallCrystalHandler);
    }

    /// <summary>
    /// Gems are replaced from res.value. The matching slot's crystal id is read and then cleared,
    /// and one of that crystal is returned to stock. If no slot matches, crystalId stays
    /// string.Empty.
    /// </summary>
    private void UnstallCrystalHandler(Response res) {
        ServerPlayer.Instance.data.gem = int.Parse(res.value);
        string euqipId = res.args[0].ToString();
        int index = int.Parse(res.args[1].ToString());
        List<ServerEquipmentCrystalInfo> infos = ServerCrystal.Instance.equipmentCrystalInfo[euqipId];
        string crystalId = string.Empty;
        for (int i = 0; i < infos.Count; i++) {
            if (infos[i].index == index) {
                crystalId = infos[i].id;
                infos[i].id = string.Empty;
            }
        }
        ServerCrystal.Instance.AddCrystal(crystalId, 1);

        if (unstallCrystalOKCallBack != null) {
            unstallCrystalOKCallBack.Invoke(euqipId, index, crystalId);
        }
    }
    #endregion
}
/// <summary>
/// Equipment record. A teamIndex of 0 keeps it out of team slots in InitData. The plus fields are
/// set by identify and refine, and strengthLevel defaults to 1 when deserialization leaves it
/// unset.
/// </summary>
public class ServerEquipmentCtrl {
    public string equipmentId;
    public int teamIndex;
    public int idx;
    public string id;
    public int plusType;
    public int plusLevel;
    public int plusValue;
    public int plusExp;
    public int strengthLevel = 1;
}
