/*
 * Keeps the client-side cache of guild data and wraps the guild requests sent through
 * ServerHelper. Each public request method passes a private handler as the response callback. The
 * handler deserializes res.value with JsonUtil, updates the shared lists, MyGuildInfo or
 * MyGuildActibity, and sometimes adjusts ServerPlayer currency or GameGuild state. It then raises
 * its matching event if anything subscribed. All state sits on one lazily created instance, so
 * handlers that edit members or the log assume GetGuildBodyList and GetMyGuild have already filled
 * guildBodyList and MyGuildInfo.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ServerGuild
{
		/// <summary>
		/// Each event below is raised at the end of the handler for the request of the same name,
		/// after the cache has been updated, so subscribers read the fresh fields; only a few
		/// delegates also carry values from the response.
		/// </summary>
		public delegate void GetGuildListOKCallBack ();
		public event GetGuildListOKCallBack getGuildListOKCallBack;

		public delegate void GetMyGuildOKCallBack (bool isinguild);
		public event GetMyGuildOKCallBack getMyGuildCallBack;

        public delegate void GetGuildBodyListOKCallBack(bool ishuizhang);
    	public event GetGuildBodyListOKCallBack getGuildBodyListCallBack;

		public delegate void AddGuildOKCallBack();
		public event AddGuildOKCallBack addGuildOKCallBack;

		public delegate void AddGuildErrorCallBack();
		public event AddGuildOKCallBack addGuildErrorCallBack;

		public delegate void CancelAddGuildOKCallBack();
		public event CancelAddGuildOKCallBack cancelAddGuildCallBack;

		public delegate void CreateGuildOKCallBack();
		public event CreateGuildOKCallBack createGuildOKCallBack;

		public delegate void CreateGuildErrorCallBack();
		public event CreateGuildErrorCallBack createGuildErrorCallBack;

		public delegate void ExitGuildOKCallBack();
		public event ExitGuildOKCallBack exitGuildOKCallBack;

		public delegate void ExitGuildErrorCallBack();
		public event ExitGuildErrorCallBack exitGuildErrorCallBack;

		public delegate void EditBodyTypeOKCallBack();
		public event EditBodyTypeOKCallBack editBodyTypeCallBack;

		public delegate void FostExitGuildCallBack();
		public event FostExitGuildCallBack fostExitGuildCallBack;

		public delegate void TurnLeaderCallBack();
		public event TurnLeaderCallBack turnLeaderCallBack;

		public delegate void EditBoardCallBack();
		public event EditBoardCallBack editBoardCallBack;

		public delegate void GetApplierListCallBack();
		public event GetApplierListCallBack getApplierListCallBack;

		public delegate void AgreeApplyCallBack();
		public event AgreeApplyCallBack agreeApplyCallBack;

		public delegate void DisagreeApplyCallBack();
		public event DisagreeApplyCallBack disagreeApplyCallBack;

	    public delegate void ServerGuildActivityCallBack();
        public event ServerGuildActivityCallBack serverGuildActivityCallBack;

		public delegate void ServerSetGuildBodyStateCallBack();
		public event ServerSetGuildBodyStateCallBack serverSetGuildBodyStateCallBack;

		public delegate void ServerRefreshGuildShopCallBack();
		public event ServerRefreshGuildShopCallBack serverRefreshGuildShopCallBack;

		public delegate void ServerGuildShopBuyCallBack(int index, List<GameDropCtrl> gameDrop);
		public event ServerGuildShopBuyCallBack serverGuildShopBuyCallBack;

		public delegate void ServerGuildBlessCallBack(List<GameDropCtrl> drop);
        public event ServerGuildBlessCallBack serverGuildBlessCallBack;

	    public delegate void ServerGuildContributeCallBack(int type);
        public event ServerGuildContributeCallBack serverGuildContributeCallBack;

        public delegate void ServerGuildLevelUpCallBack();
        public event ServerGuildLevelUpCallBack serverGuildLevelUpCallBack;

        public delegate void ServerGuildRefreshBossCallBack();
        public event ServerGuildRefreshBossCallBack serverGuildRefreshBossCallBack;

        public delegate void ServerGuildBossPreHitCallBack (int leftHp, string monsterId);
        public event ServerGuildBossPreHitCallBack serverGuildBossPreHitCallBack;

	    public delegate void ServerGuildBossHitCallBack();
        public event ServerGuildBossHitCallBack serverGuildBossHitCallBack;

	    public delegate void ServerGuildHitRankCallBack();
        public event ServerGuildHitRankCallBack serverGuildHitRankCallBack;

        private static ServerGuild instance;
        /// <summary>
        /// Creates the single instance on first access and runs InitData on it at once, so the
        /// lists and info objects already exist when callers first touch them.
        /// </summary>
        public static ServerGuild Instance
        {
            get
            {
                if (null == instance)
                {
                    instance = new ServerGuild();
                    instance.InitData();
                }
                return instance;
            }
        }

        /// <summary>
        /// Replaced wholesale by each GetGuildList response; the lookup and sort methods at the end
        /// of the class search this list.
        /// </summary>
        public List<ServerGuildCtrl> guildList;
        public List<ServerGuildBodyCtrl> guildBodyList;
        /// <summary>
        /// Filled by GetApplierList; AgreeApply and DisagreeApply remove entries by applierID.
        /// </summary>
        public List<ServerGuildApplierCtrl> guildApplierList;
        public ServerMainGuildCtrl MyGuildInfo;
        public ServerGuildActivity MyGuildActibity;
        public List<GuildBossHitBean> GuildBossHitList;
        /// <summary>
        /// InitData leaves this null, so it exists only after a GetGuildList response has been
        /// handled; AddGuildHandler and CancelAddGuildHandler then add and remove the string found
        /// in res.args[0].
        /// </summary>
        public List<string> applyList;

        /// <summary>
        /// Derived from MyGuildInfo.guildId in GetMyGuildHandler.
        /// </summary>
        public bool isInGuild;
        /// <summary>
        /// Set from the current player's bodyType in GetGuildBodyListHandler and cleared by
        /// TurnLeaderHandler.
        /// </summary>
        public bool ishuizhang;

        private ServerGuild() { }    

		/// <summary>
		/// Resets the cached collections to empty and isInGuild to false; applyList and ishuizhang
		/// are not touched here.
		/// </summary>
		public void InitData () 
		{
			guildList = new List<ServerGuildCtrl>();
            guildBodyList = new List<ServerGuildBodyCtrl>();
            guildApplierList = new List<ServerGuildApplierCtrl>();
            MyGuildInfo = new ServerMainGuildCtrl();
            MyGuildActibity = new ServerGuildActivity();
            GuildBossHitList =new List<GuildBossHitBean>();
			isInGuild = false;
		}

		public void GetGuildList ()
		{
			ServerHelper.Instance.GetGuildList (GetGuildListHandler);
		}

		/// <summary>
		/// Swaps in both the guild list and applyList from one response, then notifies listeners.
		/// </summary>
		private void GetGuildListHandler (Response res)
		{
			ServerGuildList m = JsonUtil.DeserializeObject<ServerGuildList> (res.value);
		    guildList = m.guild;
            applyList = m.apply;
			if (getGuildListOKCallBack != null) {
				getGuildListOKCallBack ();
			}
		}

		public void GetMyGuild ()
		{
			ServerHelper.Instance.GetMyGuild (GetMyGuildHandler);
		}

        /// <summary>
        /// Rewrites each log line in MyGuildInfo.infos in place, replacing five fixed Chinese words
        /// with the localized strings for LANG_23 to LANG_27; it reads through Instance, which is
        /// this same object.
        /// </summary>
        private void replaceZH()
        {
            var myguild = Instance.MyGuildInfo;
            for (int i = 0; i < myguild.infos.Count; ++i)
            {
                myguild.infos[i] = myguild.infos[i].Replace("白", ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_23));
                myguild.infos[i] = myguild.infos[i].Replace("绿", ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_24));
                myguild.infos[i] = myguild.infos[i].Replace("蓝", ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_25));
                myguild.infos[i] = myguild.infos[i].Replace("紫", ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_26));
                myguild.infos[i] = myguild.infos[i].Replace("橙", ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_27));
            }
        }

		/// <summary>
		/// Replaces MyGuildInfo with the deserialized response, localizes its log, and derives
		/// isInGuild before the event so the subscriber receives the new value.
		/// </summary>
		private void GetMyGuildHandler (Response res)
		{	
			MyGuildInfo = JsonUtil.DeserializeObject<ServerMainGuildCtrl> (res.value);
            replaceZH();
            // A guildId of exactly "0" is read as not belonging to any guild; any other id,
            // including an empty string, counts as membership.
            if (MyGuildInfo.guildId == "0") {
				isInGuild = false;
			} else {
				isInGuild = true;
			}
			if (getMyGuildCallBack != null) {
				getMyGuildCallBack (isInGuild);
			}
		}

        public void GetGuildBodyList() {
            ServerHelper.Instance.GetGuildBodyList(GetGuildBodyListHandler);
        }

        /// <summary>
        /// Replaces the member list, then looks up the current player in it to set ishuizhang.
        /// </summary>
        private void GetGuildBodyListHandler(Response res) {
            guildBodyList = JsonUtil.DeserializeObject<List<ServerGuildBodyCtrl>>(res.value);
            // Needs the current player's id to be in the new list; GetGuildBodyByID returns null
            // otherwise and reading bodyType on null throws. A bodyType of 10 sets ishuizhang, any
            // other value clears it.
            if (GetGuildBodyByID(GamePlayer.Instance.data.playerId).bodyType == 10) {
                ishuizhang = true;
            }
            else {
                ishuizhang = false;
            }
            if (getGuildBodyListCallBack != null) {
                getGuildBodyListCallBack(ishuizhang);
            }
                
        }
		
		public void AddGuild (string id)
		{
			ServerHelper.Instance.AddGuild (id, AddGuildHandler);
		}

		/// <summary>
		/// Logs and records res.args[0] in applyList, then raises the error or OK event depending
		/// on res.errorMsg.
		/// </summary>
		private void AddGuildHandler (Response res)
		{
			UnityEngine.Debug.Log(res.args[0].ToString());
            applyList.Add(res.args[0].ToString());
            if (res.errorMsg != GameErrorType.NO_ERROR)
            {
                if (null != addGuildErrorCallBack)
                {
                    addGuildErrorCallBack();
                }
            }
            else
            {
                if (null != addGuildOKCallBack)
                {
                    addGuildOKCallBack();
                }
            }	
		}

		public void CancelAddGuild (string id)
		{
			ServerHelper.Instance.CancelAddGuild (id, CancelAddGuildHandler);
		}

		/// <summary>
		/// List.Remove drops only the first matching string and does nothing if it is absent.
		/// </summary>
		private void CancelAddGuildHandler (Response res)
		{
			UnityEngine.Debug.Log(res.args[0].ToString());
            applyList.Remove(res.args[0].ToString());
			if (cancelAddGuildCallBack != null) {
				cancelAddGuildCallBack ();
			}
		}

		public void CreateGuild (string guildName)
		{
			ServerHelper.Instance.CreateGuild (guildName, CreateGuildHandler);
		}

		/// <summary>
		/// No cached state changes here; only one of the two events is raised, chosen by
		/// res.errorMsg.
		/// </summary>
		private void CreateGuildHandler (Response res)
		{
            if (res.errorMsg != GameErrorType.NO_ERROR)
			{
			   if (null != createGuildErrorCallBack)
			   {
			       createGuildErrorCallBack();
			   }
			}
			else
			{
				if (null != createGuildOKCallBack)
				{
					createGuildOKCallBack();
				}
			}
		}

		public void ExitGuild ()
		{
			ServerHelper.Instance.ExitGuild (ExitGuildHandler);
		}

		private void ExitGuildHandler (Response res)
		{
		    if (res.errorMsg != GameErrorType.NO_ERROR)
		    {
		        if (null != exitGuildErrorCallBack)
		        {
		            exitGuildErrorCallBack();
		        }
		    }
		    else
		    {
		        // On success the guild info is dropped to null, so handlers that later read
		        // MyGuildInfo need a fresh GetMyGuild first.
		        Instance.MyGuildInfo = null;
                if (null != exitGuildOKCallBack)
		        {
		            exitGuildOKCallBack();
		        }
		    }
		}

		public void EditBodyType (int bodyType)
		{
		}

		private void EditBodyTypeHandler (Response res)
		{
			if (editBodyTypeCallBack != null) {
				editBodyTypeCallBack ();
			}
		}

		public void FostExitGuild (string playerId)
		{
			ServerHelper.Instance.FostExitGuild (playerId, FostExitGuildHandler);
		}

		/// <summary>
		/// Removes the member named in res.args[0] and appends the server's log line to the guild
		/// log.
		/// </summary>
		private void FostExitGuildHandler (Response res)
		{
			// Double quotes are stripped from the raw response before it is stored as a log line.
			var info = res.value.Replace("\"", string.Empty);
			// If no member matches, GetGuildBodyByID returns null and Remove(null) leaves the list
			// unchanged.
			guildBodyList.Remove (Instance.GetGuildBodyByID(res.args[0].ToString()));
			MyGuildInfo.infos.Add(info);
			// Keeps the log at ten entries: with ten lines already present, adding one gives
			// eleven and RemoveAt(0) drops the oldest, back to ten.
			if (MyGuildInfo.infos.Count > 10) {
				MyGuildInfo.infos.RemoveAt (0);
			}
			if (fostExitGuildCallBack != null) {
				fostExitGuildCallBack ();
			}
		}

		public void TurnLeader (string playerId)
		{
            ServerHelper.Instance.TurnLeader (playerId, TurnLeaderHandler);
		}

		/// <summary>
		/// Swaps roles locally: the current player takes the target's old bodyType, the target gets
		/// 10, and MyGuildInfo.leaderName becomes the target's name.
		/// </summary>
		private void TurnLeaderHandler (Response res)
		{
			var info = res.value.Replace("\"", string.Empty);
			ishuizhang = false;
            // This copy must run before the target is set to 10; in the other order the current
            // player would also receive 10. Both players must be in guildBodyList or the lookups
            // return null and throw.
            GetGuildBodyByID(GamePlayer.Instance.data.playerId).bodyType = Instance.GetGuildBodyByID(res.args[0].ToString()).bodyType;
            GetGuildBodyByID(res.args[0].ToString()).bodyType = 10;
            MyGuildInfo.leaderName = Instance.GetGuildBodyByID(res.args[0].ToString()).playerName;
            MyGuildInfo.infos.Add(info);
			if (MyGuildInfo.infos.Count > 10) {
				MyGuildInfo.infos.RemoveAt (0);
			}
			if (turnLeaderCallBack != null) {
				turnLeaderCallBack ();
			}
		}

		public void EditBoard (string info)
		{
			ServerHelper.Instance.EditBoard (info, EditBoardHandler);
		}

		/// <summary>
		/// Stores res.args[0] as the new board text instead of the text passed to EditBoard.
		/// </summary>
		private void EditBoardHandler (Response res)
		{
			// ToString on res.args[0] throws if that argument is null.
			MyGuildInfo.board = res.args[0].ToString();
			if (editBoardCallBack != null) {
				editBoardCallBack ();
			}
		}

		public void GetApplierList ()
		{
			ServerHelper.Instance.GetApplierList (GetApplierListHandler);
		}

		private void GetApplierListHandler (Response res)
		{
            // Replaces the whole applier list with the response.
            guildApplierList = JsonUtil.DeserializeObject<List<ServerGuildApplierCtrl>>(res.value);
			if (getApplierListCallBack != null) {
				getApplierListCallBack ();
			}
		}

		public void AgreeApply (string playerID)
		{
			ServerHelper.Instance.AgreeApply (playerID, AgreeApplyHandler);
		}

		/// <summary>
		/// The response carries both the new member and the log line; the applier is moved from
		/// guildApplierList to guildBodyList and the log is capped at ten lines.
		/// </summary>
		private void AgreeApplyHandler (Response res)
		{
            ServerGuildAgreeCallBackCtrl callbackCtrl = JsonUtil.DeserializeObject<ServerGuildAgreeCallBackCtrl>(res.value);

            ServerGuildBodyCtrl  playerBody = callbackCtrl.guildMemberQBean;
            
            string info = callbackCtrl.log;

            // The (string) cast needs res.args[0] to be a string or null; if no applier matches,
            // Find returns null and Remove(null) changes nothing.
            guildApplierList.Remove(guildApplierList.Find(x => x.applierID == (string) res.args[0]));
			guildBodyList.Add (playerBody);
			MyGuildInfo.infos.Add(info);
			if (Instance.MyGuildInfo.infos.Count > 10) {
				Instance.MyGuildInfo.infos.RemoveAt (0);
			}
			if (agreeApplyCallBack != null) {
				agreeApplyCallBack ();
			}
		}

		public void DisagreeApply (string playerID)
		{
			ServerHelper.Instance.DisagreeApply (playerID, DisagreeApplyHandler);
		}

		private void DisagreeApplyHandler (Response res)
		{
            // Unlike AgreeApplyHandler, this uses ToString, so a null res.args[0] throws here.
            guildApplierList.Remove(guildApplierList.Find(x => x.applierID == res.args[0].ToString()));
			if (disagreeApplyCallBack != null) {
				disagreeApplyCallBack ();
			}
		}

        public void ServerGetGuildActivity()
        {
            ServerHelper.Instance.GetMyGuildActivity(ServerGetGuildActivityHandler);
        }

	    /// <summary>
	    /// Logs the raw JSON, then replaces the whole activity record, which also resets
	    /// guildShopMap and guildBossDataBean to whatever the server sent.
	    /// </summary>
	    private void ServerGetGuildActivityHandler(Response res)
	    {
            UnityEngine.Debug.Log(res.value);
            Instance.MyGuildActibity = JsonUtil.DeserializeObject<ServerGuildActivity>(res.value);
            if (null != serverGuildActivityCallBack)
            {
                serverGuildActivityCallBack();
            }
	    }

		public void ServerSetGuildBodyState(string playerID, int position)
		{
			ServerHelper.Instance.SetGuildBodyState (playerID, position, ServerSetGuildBodyStateHandler);
		}

		/// <summary>
		/// Logs res.value unchanged, with no quote stripping, and caps the log at ten entries as
		/// the other log writers do.
		/// </summary>
		private void ServerSetGuildBodyStateHandler(Response res)
		{
			var info = res.value;
            Instance.MyGuildInfo.infos.Add(info);
			if (Instance.MyGuildInfo.infos.Count > 10) {
				Instance.MyGuildInfo.infos.RemoveAt (0);
			}
            string playerID = res.args[0].ToString();
			// res.args[0] names the member and res.args[1] holds the new bodyType; the (int)
			// unboxing cast needs a boxed int, and the member must be in guildBodyList.
			Instance.GetGuildBodyByID(playerID).bodyType = (int)res.args[1];
			if (serverSetGuildBodyStateCallBack != null) {
				serverSetGuildBodyStateCallBack ();
			}
		}

		public void ServerRefreshGuildShop()
		{
			ServerHelper.Instance.RefreshGuildShop(ServerRefreshGuildShopHandler);
		}

		/// <summary>
		/// Charges the refresh locally before storing the new shop map: for example, 300 gem with
		/// guildShopGem of 50 leaves 250 gem while gold stays the same.
		/// </summary>
		private void ServerRefreshGuildShopHandler(Response res)
		{
			// Despite its name, this value is the new gem total and is passed as UpdatePlayer's
			// first argument, which the other handlers also use for gem.
			var gold = ServerPlayer.Instance.data.gem - ClientBaseConfig.Instance.data.guildShopGem;
			ServerPlayer.Instance.UpdatePlayer (gold, ServerPlayer.Instance.data.gold);

            Dictionary<string, GuildShop> m_shop = JsonUtil.DeserializeObject<Dictionary<string, GuildShop>>(res.value);
            Instance.MyGuildActibity.guildShopMap = m_shop;
			if (serverRefreshGuildShopCallBack != null) {
				serverRefreshGuildShopCallBack ();
			}
		}

		public void ServerGuildShopBuy(int positionId, string goodId)
		{
			ServerHelper.Instance.GuildShopBuy (positionId, goodId, ServerGuildShopBuyHandler);
		}

		/// <summary>
		/// Converts the server drop into client drop entries, applies them through GameDrop, then
		/// passes res.args[0] and the same list to listeners.
		/// </summary>
		private void ServerGuildShopBuyHandler(Response res)
		{
            DropCtrl m_drop = JsonUtil.DeserializeObject<DropCtrl>(res.value);
			List<GameDropCtrl> gameDroplist = ServerDrops.Instance.CheckDrop(m_drop);

			GameDrop.Instance.CheckDrop (gameDroplist);

			if (serverGuildShopBuyCallBack != null) {
				serverGuildShopBuyCallBack ((int)res.args[0], gameDroplist);
			}
		}

        public void ServerGuildBless(int times)
        {
            ServerHelper.Instance.GuildBless(times, ServerGuildBlessHandler);
        }

        /// <summary>
        /// Converts the list of drops but does not apply them through GameDrop here; the converted
        /// list goes to subscribers only.
        /// </summary>
        private void ServerGuildBlessHandler(Response res)
        {
            List<DropCtrl> m_drop = JsonUtil.DeserializeObject<List<DropCtrl>>(res.value);
            List<GameDropCtrl> gameDroplist = ServerDrops.Instance.CheckDrop(m_drop);

            if (serverGuildBlessCallBack != null) {
                serverGuildBlessCallBack(gameDroplist);
            }
        }

        public void ServerGuildContribute(int type)
        {
            ServerHelper.Instance.GuildContribute(type, ServerGuildContributeHandler);
        }

        /// <summary>
        /// Appends the response to the guild log with the same ten-line cap, then passes
        /// res.args[0] unboxed as an int to listeners.
        /// </summary>
        private void ServerGuildContributeHandler(Response res)
        {
            var info = res.value;
            Instance.MyGuildInfo.infos.Add(info);
            if (Instance.MyGuildInfo.infos.Count > 10)
            {
                Instance.MyGuildInfo.infos.RemoveAt(0);
            }
            if (serverGuildContributeCallBack != null)
            {
                serverGuildContributeCallBack((int)res.args[0]);
            }
        }

        public void ServerGuildLevelUp (string guildId)
		{
			ServerHelper.Instance.GuildLevelUp (guildId, ServerGuildLevelUpHandler);
		}

		/// <summary>
		/// Takes the level-up cost from the player's gold, then raises guildLevel by one.
		/// </summary>
		private void ServerGuildLevelUpHandler (Response res)
		{
			// levelupGold reads guildLevel + 1, so it has to be read before the increment; read
			// afterwards it would return the cost of the level after that.
			var gold = ServerPlayer.Instance.data.gold - MyGuildInfo.levelupGold;
			ServerPlayer.Instance.UpdatePlayer(ServerPlayer.Instance.data.gem, gold);


            MyGuildInfo.guildLevel++;
            if (serverGuildLevelUpCallBack != null)
            {
                serverGuildLevelUpCallBack();
            }
		}

        public void ServerGuildRefreshBoss ()
		{
           ServerHelper.Instance.GuildRefreshBoss (ServerGuildRefreshBossHandler);
        }

        /// <summary>
        /// Charges guildRefBossGem from the player's gem, then stores the boss returned by the
        /// server.
        /// </summary>
        private void ServerGuildRefreshBossHandler (Response res)
		{
            var gem = ServerPlayer.Instance.data.gem - ClientBaseConfig.Instance.data.guildRefBossGem;
		    ServerPlayer.Instance.UpdatePlayer(gem, ServerPlayer.Instance.data.gold);
            Instance.MyGuildActibity.guildBossDataBean = JsonUtil.DeserializeObject<GuildBoss>(res.value);
			if (serverGuildRefreshBossCallBack != null) {
				serverGuildRefreshBossCallBack ();
			}
		}

        public void ServerGuildBossPreHit(string monsterId)
		{
            ServerHelper.Instance.GuildBossPreHit (monsterId, ServerGuildBossPreHitHandler);
        }

		/// <summary>
		/// On an error response it returns without raising the event, so subscribers hear nothing.
		/// </summary>
		private void ServerGuildBossPreHitHandler (Response res)
		{
		    if (res.errorMsg != GameErrorType.NO_ERROR)
		    {
		        return;
		    }
		    // int.Parse throws if res.value is not a plain integer.
		    var leftHp = int.Parse(res.value);
            var monsterId = (string)res.args[0];
		    if (serverGuildBossPreHitCallBack != null)
		        serverGuildBossPreHitCallBack(leftHp, monsterId);
        }

        public void ServerGuildBossHit(int hit)
		{
            ServerHelper.Instance.GuildBossHit(hit, ServerGuildBossHitHandler);
		}

        /// <summary>
        /// On success it applies rewards and either raises serverGuildBossHitCallBack directly or,
        /// when the boss has no hp left, first loads the hit ranking. On error it also loads the
        /// ranking, which then raises the same event.
        /// </summary>
        private void ServerGuildBossHitHandler(Response res)
        {
            if (res.errorMsg == GameErrorType.NO_ERROR)
            {
                GameGuildBossHitreward data = new GameGuildBossHitreward();
                data.reward = JsonUtil.DeserializeObject<GameGuildBossReward>(res.value);
                data.score = (int) res.args[0];

                // reward.gold is treated as the player's new gold total and then turned into the
                // gain: with 500 gold held and 620 reported, the player is set to 620 and
                // reward.gold becomes 120.
                var gold = data.reward.gold;
                data.reward.gold -= ServerPlayer.Instance.data.gold;
                ServerPlayer.Instance.UpdatePlayer(ServerPlayer.Instance.data.gem, gold);

                // The same total-to-gain conversion for contribution: 80 held and 95 reported
                // gives guildPoint 95, activity guildContribute 95, and reward.contribution 15.
                var contribution = data.reward.contribution;
                data.reward.contribution -= GameGuild.Instance.guildPoint;
                GameGuild.Instance.guildPoint = contribution;
                Instance.MyGuildActibity.guildContribute = contribution;

                List<GameDropCtrl> gameDroplist = ServerDrops.Instance.CheckDrop(data.reward.drop);

                GameDrop.Instance.CheckDrop(gameDroplist);

                GameGuild.Instance.mGuilBossHitReward = data;

                // A leftHp of exactly 0 takes the ranking path; any other value, including a
                // negative one, fires the hit event at once.
                if (GameGuild.Instance.mGuilBossHitReward.reward.leftHp == 0)
                {
                    ServerHelper.Instance.GuildHitRank(ServerGuildBossDeadGetRankHandler);
                }
                else
                {
                    if (serverGuildBossHitCallBack != null)
                        serverGuildBossHitCallBack();
                }
            }
            else 
            {
                ServerHelper.Instance.GuildHitRank(ServerGuildBossDeadGetRankHandler);
            }
        }

        /// <summary>
        /// Stores the ranking and records the first entry's name as the top hitter before raising
        /// the hit event.
        /// </summary>
        private void ServerGuildBossDeadGetRankHandler(Response res)
        {
            GuildBossHitList = JsonUtil.DeserializeObject<List<GuildBossHitBean>>(res.value);
            // Indexing [0] needs a non-empty ranking; an empty list throws before the event is
            // raised.
            GameGuild.Instance.mGuildBossData.beatBosstopName = GuildBossHitList[0].playerName;
            if (serverGuildBossHitCallBack != null)
                serverGuildBossHitCallBack();
        }

        public void ServerGuildHitRank()
        {
            ServerHelper.Instance.GuildHitRank(ServerGuildHitRankHandler);
        }

        /// <summary>
        /// Only stores the ranking; unlike the boss-dead path, it does not touch mGuildBossData.
        /// </summary>
        private void ServerGuildHitRankHandler(Response res)
        {
            GuildBossHitList = JsonUtil.DeserializeObject<List<GuildBossHitBean>>(res.value);

            if (serverGuildHitRankCallBack != null)
            {
                serverGuildHitRankCallBack();
            }
        }

        #region 数据查找

            /// <summary>
            /// Returns the first guild whose guildId matches exactly, or null.
            /// </summary>
            public ServerGuildCtrl GetGuildByID(string ID)
        {
            return guildList.Find(guild => guild.guildId == ID);
        }

        /// <summary>
        /// Keeps guilds whose name contains Name, using case-sensitive ordinal matching, so an
        /// empty Name keeps every guild; the result is ordered by leaderLevel, highest first.
        /// </summary>
        public List<ServerGuildCtrl> GetGuildListByName(string Name)
        {
            List<ServerGuildCtrl> l = guildList.FindAll(guild => guild.guildName.Contains(Name));
            List<ServerGuildCtrl> g = l.OrderByDescending(guild => guild.leaderLevel).ToList();
            return g;
        }

        /// <summary>
        /// Drops full guilds, where guildNumNow has reached the capacity from ClientGuildData for
        /// that level, then orders the rest by leaderLevel, highest first.
        /// </summary>
        public List<ServerGuildCtrl> GetSortGuildList()
        {
            List<ServerGuildCtrl> l = guildList.Where(guild => guild.guildNumNow < guild.guildNumMax).ToList();
            List<ServerGuildCtrl> g = l.OrderByDescending(guild => guild.leaderLevel).ToList();
            return g;
        }

        /// <summary>
        /// Returns the first member whose playerId matches, or null; several handlers read fields
        /// on the result without a null check.
        /// </summary>
        public ServerGuildBodyCtrl GetGuildBodyByID(string ID)
        {
            return guildBodyList.Find(body => body.playerId == ID);
        }

        public List<ServerGuildBodyCtrl> GetSortGuildBodyList()
        {
            // Ranks by bodyType first and level second: bodyType 10 at level 35 scores 10035 and
            // comes before bodyType 2 at level 99, which scores 2099. This holds while playerLevel
            // stays below 1000.
            List<ServerGuildBodyCtrl> l = guildBodyList.OrderByDescending(body => body.bodyType*1000 + body.playerLevel).ToList();
            return l;
        }

        /// <summary>
        /// Returns the first applier with a matching applierID, or null.
        /// </summary>
        public ServerGuildApplierCtrl GetGuildApplierByID(string ID)
        {
            return guildApplierList.Find(applier => applier.applierID == ID);
        }

        /// <summary>
        /// Returns a new list, highest applierLevel first; the stable sort keeps the server order
        /// among equal levels.
        /// </summary>
        public List<ServerGuildApplierCtrl> GetSortGuildApplierList()
        {
            List<ServerGuildApplierCtrl> l = guildApplierList.OrderByDescending(applier => applier.applierLevel).ToList();
            return l;
        }

        #endregion
}

/// <summary>
/// One pending join request, as deserialized by GetApplierListHandler.
/// </summary>
public class ServerGuildApplierCtrl
{
    public string applierID;
    public string applierName;
    public int applierSex;
    public int iconType;
    public int applierLevel;
}

/// <summary>
/// The player's own guild as sent by GetMyGuild; infos is the guild log that the handlers cap at
/// ten lines.
/// </summary>
public class ServerMainGuildCtrl
{
    public string guildId;
    public string guildName;
    public int guildLevel;
    public string leaderName;
    public string board;
    public List<string> infos;
    public int guildExp;

    /// <summary>
    /// Computed on each read from ClientGuildData for the current level, not taken from the server.
    /// </summary>
    public int guildNumMax
    {
        get
        {
            return ClientGuildData.Instance.GetMaxNumber(guildLevel);
        }
    }
    /// <summary>
    /// Looks up the experience for level guildLevel + 1, the target of the next level-up.
    /// </summary>
    public int guildMaxExp
    {
        get
        {
            return ClientGuildData.Instance.GetMaxLevelExp(guildLevel+1);
        }
    }

	/// <summary>
	/// Cost in gold to reach guildLevel + 1; ServerGuildLevelUpHandler relies on reading it before
	/// raising guildLevel.
	/// </summary>
	public int levelupGold {
		get {
            return ClientGuildData.Instance.GetLevelUpGold(guildLevel+1);
		}
	}
}

/// <summary>
/// Activity data for the player's guild; individual fields are replaced by the shop-refresh,
/// boss-refresh and boss-hit handlers.
/// </summary>
public class ServerGuildActivity
{
    public int guildContribute;
    public int freeBlessNum;
    public int contributeNum;
    public int bossHitNum;
    public Dictionary<string, GuildShop> guildShopMap;
    public GuildBoss guildBossDataBean;
    public string beatHpTopName;
}

/// <summary>
/// One entry of guildShopMap, keyed by the string used in the dictionary.
/// </summary>
public class GuildShop
{
    public string flag;
    public int time;
}

/// <summary>
/// Boss state stored in guildBossDataBean when the boss is refreshed.
/// </summary>
public class GuildBoss
{
    public string monsterId;
    public int totalHp;
    public int leftHp;
}

/// <summary>
/// One row of the boss hit ranking; the first row supplies the top hitter's name when the boss
/// dies.
/// </summary>
public class GuildBossHitBean
{
    public string playerId;
    public string playerName;
    public int playerSex;
    public int iconType;
    public int playerLevel;
    public int beatScore;
}

/// <summary>
/// Summary of a guild in the browse list; guildNumMax turns guildLevel into a capacity through
/// ClientGuildData, and GetSortGuildList compares it with guildNumNow.
/// </summary>
public class ServerGuildCtrl
{
    public string guildId;
    public int guildLevel;
    public int guildNumNow;
    public string guildName;
    public string leaderName;
    public int leaderLevel;
    public int guildRank;

    public int guildNumMax
    {
        get
        {
            return ClientGuildData.Instance.GetMaxNumber(guildLevel);
        }
    }
}

/// <summary>
/// A guild member; bodyType drives sorting, the ishuizhang check against 10, and the leader swap in
/// TurnLeaderHandler.
/// </summary>
public class ServerGuildBodyCtrl
{
    public string playerId;
    public string playerName;
    public int playerSex;
    public int iconType;
    public int playerLevel;
    public int playerState;
    public string sign;
    public int bodyType;
}

/// <summary>
/// Response shape for AgreeApply: the accepted member and the log line to add.
/// </summary>
public class ServerGuildAgreeCallBackCtrl
{
    public ServerGuildBodyCtrl guildMemberQBean;
    public string log;
}

/// <summary>
/// Response shape for GetGuildList, holding the guild summaries and the strings stored in
/// applyList.
/// </summary>
public class ServerGuildList
{
    public List<ServerGuildCtrl> guild;
    public List<string> apply;
}
