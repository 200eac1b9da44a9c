/// <summary>
/// Builds and sends the game's server requests. Most methods create a PostParam for one
/// ServerUrlType, add a route string and then positional values with AddPair, record values with
/// AddArg, and pass the request and the caller's ResponseHandler to NetworkCtrl.Post. Callers reach
/// the object through the lazily created static Instance, which runs InitErrorDic once when it is
/// first built. Some methods read state held by other singletons, such as
/// InitData.Instance.deviceId, the ServerGacha and ServerLuckyCat flags and GameGacha data, so that
/// state must be ready before the call. Many methods turn zero-based client indexes into one-based
/// values for the pairs, and list inputs are joined into a single pair with "-" or "_".
/// </summary>
public class ServerHelper {
	/// <summary>
	/// The one shared object. It stays null until Instance is first read, and nothing shown here
	/// resets it.
	/// </summary>
	private static ServerHelper instance;

	public System.Collections.Generic.Dictionary<string,  GameErrorType> errorDic;

	/// <summary>
	/// Set from purchase.orderId inside RequestGooglePay before that request is posted. Each call
	/// overwrites it, so it holds the order id of the most recent verify request, not of the most
	/// recent response.
	/// </summary>
	public string googleOrderId;

	/// <summary>
	/// With no access modifier the constructor is private, so outside code can get the object only
	/// through Instance.
	/// </summary>
	ServerHelper () {
	}

	public static ServerHelper Instance {
		get {
			// Lazy creation. The first read builds the object and calls InitErrorDic on it before
			// returning; later reads skip this block and get the same object. InitErrorDic
			// therefore runs once per object, as part of the first access.
			if (instance == null) {
				instance = new ServerHelper ();
				instance.InitErrorDic ();
			}
			return instance;
		}
	}

	public void InitErrorDic () { }

	/// <summary>
	/// No route string comes first here. The config name itself is the only pair, sent to the Cnd
	/// target, and the same name is also recorded with AddArg.
	/// </summary>
	public void DownloadConfig (string name, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Cnd);
		param.AddPair (name);
		param.AddArg (name);
		NetworkCtrl.Post (param, handler);
	}

	public void GetServerList (ResponseHandler handler) {
		// This is the only request in this class that targets ServerUrlType.First. The route
		// string is its only pair.
		PostParam param = new PostParam (ServerUrlType.First);
		param.AddPair ("getlobby");
		NetworkCtrl.Post (param, handler);
	}

	public void GetSessionId (ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Login);
		param.AddPair ("cardpayserver/login/getsession");
		NetworkCtrl.Post (param, handler);
	}

	public void CheckConfigInfo (ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Login);
		param.AddPair ("cardpayserver/dovalid");
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// deviceId goes in through plain AddPair, while the account name and password go through
	/// AddPairNeedCapeURL and are also recorded with AddArg in the same order. Login and
	/// RegistNewAccountWithDevice build the same shape of request and differ only in the route
	/// string.
	/// </summary>
	public void Regist (string deviceId, string accountName, string password, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Login);
		param.AddPair ("cardpayserver/regist/doregist");
		param.AddPair (deviceId);
		param.AddPairNeedCapeURL (accountName);
		param.AddPairNeedCapeURL (password);
		param.AddArg (accountName);
		param.AddArg (password);
		NetworkCtrl.Post (param, handler);
	}

	public void SetNameAndModel (string playerName, int modelId, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Login);
		param.AddPair ("cardpayserver/regist/dosettingrole");
		param.AddPair (InitData.Instance.deviceId);
		param.AddPair (modelId + "?nickname=" + UnityEngine.WWW.EscapeURL (playerName));
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// The pair order is route, deviceId, name, pass, and the server reads these by position, so
	/// swapping lines changes the request. Only name and pass are escaped through
	/// AddPairNeedCapeURL and echoed to AddArg.
	/// </summary>
	public void Login (string deviceId, string name, string pass, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Login);
		param.AddPair ("cardpayserver/login/dologin");
		param.AddPair (deviceId);
		param.AddPairNeedCapeURL (name);
		param.AddPairNeedCapeURL (pass);
		param.AddArg (name);
		param.AddArg (pass);
		NetworkCtrl.Post (param, handler);
	}

	public void GetPlayerData (ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("playerdata");
		NetworkCtrl.Post (param, handler);
	}

	public void LogOut (ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Login);
		param.AddPair ("cardpayserver/login/dologout");
		NetworkCtrl.Post (param, handler);
	}

	public void GetBindStatus (string deviceId, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Login);
		param.AddPair ("cardpayserver/login/getbindstatus");
		param.AddPair (deviceId);
		NetworkCtrl.Post (param, handler);
	}

	public void RegistWithDevice (string deviceId, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Login);
		param.AddPair ("cardpayserver/regist/doregistdevice");
		param.AddPair (deviceId);
		NetworkCtrl.Post (param, handler);
	}

	public void LoginWithDevice (string deviceId, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Login);
		param.AddPair ("cardpayserver/login/dologindeviceid");
		param.AddPair (deviceId);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// Same shape as Regist, with deviceId first and then the new account name and password through
	/// AddPairNeedCapeURL. Only the route string differs.
	/// </summary>
	public void RegistNewAccountWithDevice (string deviceId, string accountName, string password, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Login);
		param.AddPair ("cardpayserver/regist/dobind");
		param.AddPair (deviceId);
		param.AddPairNeedCapeURL (accountName);
		param.AddPairNeedCapeURL (password);
		param.AddArg (accountName);
		param.AddArg (password);
		NetworkCtrl.Post (param, handler);
	}

	public void SendCDK (string cdk, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("treasure/exchangecdkey");
		param.AddPair (cdk);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// The BagType enum is sent as its integer value, both as a pair and as an arg.
	/// </summary>
	public void ExtendBagNum (BagType bag, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("treasure/openslot");
		param.AddPair ((int)bag);
		param.AddArg ((int)bag);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// val is passed through exactly as given, with no escaping step, after the device id.
	/// </summary>
	public void PPLogin (string deviceId, string val, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Login);
		param.AddPair ("cardpayserver/login/dologinpp");
		param.AddPair (deviceId);
		param.AddPair (val);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// Pairs go in the order deviceId, uid, appId, username, sessionId. Only username goes through
	/// AddPairNeedCapeURL; the other values are added unchanged.
	/// </summary>
	public void ItoolsLogin (string deviceId, string uid, string appId, string username, string sessionId, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Login);
		param.AddPair ("cardpayserver/login/dologinitools");
		param.AddPair (deviceId);
		param.AddPair (uid);
		param.AddPair (appId);
		param.AddPairNeedCapeURL (username);
		param.AddPair (sessionId);
		NetworkCtrl.Post (param, handler);
	}

	public void GetBoardInfo (ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("heart/getboards");
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// The route is added as three separate pairs instead of one slash-joined string like the other
	/// login routes. The device id follows as the fourth pair.
	/// </summary>
	public void SDKRequestDeviceBindStatus (string deviceId, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Login);
		param.AddPair ("cardpayserver");
		param.AddPair ("login");
		param.AddPair ("getbindstatusenfb");
		param.AddPair (deviceId);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// The request depends on whether a previous card is given. A null or empty preCardId installs
	/// nowCardId into a team slot, and any other value replaces preCardId with nowCardId.
	/// </summary>
	public void InstallCard (string preCardId, string nowCardId, int teamIndex, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		if (preCardId == null || preCardId.Equals (string.Empty)) {
			param.AddPair ("card/install");
			param.AddPair (nowCardId);
			// The team slot is sent one-based: teamIndex 0 becomes "1" and 4 becomes "5". The
			// replace branch sends no slot at all.
			param.AddPair ((teamIndex + 1).ToString ());
		} else {
			param.AddPair ("card/replace");
			param.AddPair (nowCardId);
			param.AddPair (preCardId);
		}
		// All three args are recorded in the same order whichever branch ran, so preCardId can be
		// null or empty here. teamIndex is recorded zero-based, unlike the pair.
		param.AddArg (teamIndex);
		param.AddArg (nowCardId);
		param.AddArg (preCardId);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// Both positions are sent one-based and in the given order, so index1 2 and index2 0 give
	/// pairs "3", "1". The args keep the raw zero-based values.
	/// </summary>
	public void ChangeTeamPos (int index1, int index2, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("card/exchangeteam");
		param.AddPair ((index1 + 1).ToString ());
		param.AddPair ((index2 + 1).ToString ());
		param.AddArg (index1);
		param.AddArg (index2);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// Works like InstallCard. A null or empty preEquipmentId installs equipmentId into slot
	/// teamIndex + 1; any other value replaces preEquipmentId with equipmentId and sends no slot.
	/// </summary>
	public void InstallEquipment (int preIndex, int teamIndex, string preEquipmentId, string equipmentId, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		if (preEquipmentId == null || preEquipmentId.Equals (string.Empty)) {
			param.AddPair ("equipment/install");
			param.AddPair (equipmentId);
			param.AddPair ((teamIndex + 1).ToString ());
		} else {
			param.AddPair ("equipment/replace");
			param.AddPair (equipmentId);
			param.AddPair (preEquipmentId);
		}
		// preIndex appears only among the args, never in the pairs. The four args are recorded
		// whichever branch ran, so preEquipmentId may be null or empty.
		param.AddArg (preIndex);
		param.AddArg (teamIndex);
		param.AddArg (preEquipmentId);
		param.AddArg (equipmentId);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// index and teamIndex are sent as given, without the +1 that InstallCard applies. The pair
	/// order is stoneId, index, teamIndex, while the args use teamIndex, index, stoneId.
	/// </summary>
	public void InstallStone (int teamIndex, int index, string stoneId, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("stone/install");
		param.AddPair (stoneId);
		param.AddPair (index.ToString ());
		param.AddPair (teamIndex.ToString ());
		param.AddArg (teamIndex);
		param.AddArg (index);
		param.AddArg (stoneId);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// The new stone id goes first and the one it replaces second, in both the pairs and the args.
	/// </summary>
	public void ReplaceStone (string nowId, string preId, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("stone/replace");
		param.AddPair (nowId);
		param.AddPair (preId);
		param.AddArg (nowId);
		param.AddArg (preId);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// The ids are joined with "-", so ["e1","e2","e3"] gives "e1-e2-e3" and an empty list gives an
	/// empty string. The separator check looks at joined.Length, so an empty first id makes the
	/// next id start without a leading dash.
	/// </summary>
	public void AutoInstallEquipment (int teamId, System.Collections.Generic.List<string> args, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("equipment/onekey");
		string joined = string.Empty;
		// Args are recorded as teamId followed by each id on its own, while the pairs carry teamId
		// and one joined string.
		param.AddArg (teamId);
		for (int i = 0; i < args.Count; i++) {
			if (joined.Length == 0) {
				joined += args[i];
			} else {
				joined += "-";
				joined += args[i];
			}
			param.AddArg (args[i]);
		}
		// The pairs are added only after the loop so that the joined string is complete. teamId is
		// sent unchanged here, unlike AutoInstallStone.
		param.AddPair (teamId);
		param.AddPair (joined);
		NetworkCtrl.Post (param, handler);
	}

	public void AutoInstallStone (int teamId, System.Collections.Generic.List<string> args, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("stone/onekey");
		string joined = string.Empty;
		param.AddArg (teamId);
		// Same "-" joining as AutoInstallEquipment, using foreach. Each id is also recorded with
		// AddArg as it is visited.
		foreach (string id in args) {
			if (joined.Length == 0) {
				joined += id;
			} else {
				joined += "-";
				joined += id;
			}
			param.AddArg (id);
		}
		// The team is sent one-based, so teamId 0 becomes 1, while AddArg above recorded the raw
		// teamId.
		param.AddPair (teamId + 1);
		param.AddPair (joined);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// money is sent as a pair but is not recorded as an arg; only petId is.
	/// </summary>
	public void CardMega (string petId, int money, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("card/megaevolution");
		param.AddPair (petId);
		param.AddPair (money);
		param.AddArg (petId);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// Only the keys of others are used, and the values are ignored. Keys are joined with "_" in
	/// the dictionary's enumeration order, so keys "a", "b" give "a_b". An empty dictionary sends
	/// an empty string.
	/// </summary>
	public void UpgrateCard (string mainCard, System.Collections.Generic.Dictionary<string, string> others, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("card/swallow");
		param.AddPair (mainCard);
		int count = 0;
		string joined = string.Empty;
		foreach (string key in others.Keys) {
			// count only tells the first key apart from the rest, so no "_" goes before the first
			// key.
			if (count == 0) {
				joined += key;
			} else {
				joined += "_";
				joined += key;
			}
			count++;
		}
		param.AddPair (joined);
		param.AddArg (joined);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// id, blessCount and retain go in the same order both as pairs and as args.
	/// </summary>
	public void ComposeCrystal (string id, int blessCount, int retain, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("jewel/synthesis");
		param.AddPair (id);
		param.AddPair (blessCount);
		param.AddPair (retain);
		param.AddArg (id);
		param.AddArg (blessCount);
		param.AddArg (retain);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// The slot index on the equipment is sent as given, between the equipment id and the crystal
	/// id.
	/// </summary>
	public void InstallCrystal (string equipmentId, int index, string crystalId, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("jewel/inlay");
		param.AddPair (equipmentId);
		param.AddPair (index);
		param.AddPair (crystalId);
		param.AddArg (equipmentId);
		param.AddArg (index);
		param.AddArg (crystalId);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// Pairs and args are both equipmentId then index.
	/// </summary>
	public void UnstallCrystal (string equipmentId, int index, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("jewel/remove");
		param.AddPair (equipmentId);
		param.AddPair (index);
		param.AddArg (equipmentId);
		param.AddArg (index);
		NetworkCtrl.Post (param, handler);
	}

	public void TrepanningCrystal (string equipmentId, int index, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("jewel//trepanning");
		param.AddPair (equipmentId);
		param.AddPair (index);
		param.AddArg (equipmentId);
		param.AddArg (index);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// Same key-joining as UpgrateCard: the keys of others are joined with "_", the values are
	/// ignored, and the joined string is both a pair and an arg.
	/// </summary>
	public void UpgrateSkill (string skillId, System.Collections.Generic.Dictionary<string, string> others, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("skill/swallow");
		param.AddPair (skillId);
		int count = 0;
		string joined = string.Empty;
		foreach (string key in others.Keys) {
			if (count == 0) {
				joined += key;
			} else {
				joined += "_";
				joined += key;
			}
			count++;
		}
		param.AddPair (joined);
		param.AddArg (joined);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// Unlike UpgrateCard and UpgrateSkill, each key is recorded with AddArg on its own inside the
	/// loop, and the joined string goes only into the pairs.
	/// </summary>
	public void UpgrateStone (string stoneId, System.Collections.Generic.Dictionary<string, string> others, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("stone/swallow");
		param.AddPair (stoneId);
		int count = 0;
		string joined = string.Empty;
		foreach (string key in others.Keys) {
			param.AddArg (key);
			if (count == 0) {
				joined += key;
			} else {
				joined += "_";
				joined += key;
			}
			count++;
		}
		param.AddPair (joined);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// The third pair is always the constant "1".
	/// </summary>
	public void UpgrateEquipment (string equipmentId, bool gem, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("equipment/intensify/upgrade");
		param.AddPair (equipmentId);
		param.AddPair ("1");
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// Sends only the equipment id after the route; nothing is recorded as an arg.
	/// </summary>
	public void UpgrateEquipmentAuto (string equipmentId, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("equipment/intensify/upgradeten");
		param.AddPair (equipmentId);
		NetworkCtrl.Post (param, handler);
	}

	public void DowngrateEquipment (string equipmentId, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("equipment/intensify/degrade");
		param.AddPair (equipmentId);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// The equipment id is both the single pair and the single arg.
	/// </summary>
	public void AutoDemoteEquipment (string equipmentId, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("equipment/levelreset");
		param.AddPair (equipmentId);
		param.AddArg (equipmentId);
		NetworkCtrl.Post (param, handler);
	}

	public void AutoUseItem (string id, int count, ResponseHandler handler) { }

	/// <summary>
	/// args arrives already joined by the caller and is sent as one pair. It is also written to the
	/// Unity log before sending. needMoney goes only into the args.
	/// </summary>
	public void UpdateCardWithSeed (string mainId, string args, int needMoney, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("card/addexp");
		param.AddPair (mainId);
		param.AddPair (args);
		UnityEngine.Debug.Log (args);
		param.AddArg (args);
		param.AddArg (needMoney);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// Ids are joined with "_" by position: the separator is added before every element except
	/// index 0. ["p1","p2","p3"] gives "p1_p2_p3", and an empty list gives an empty string.
	/// </summary>
	public void RemovePet (System.Collections.Generic.List<string> args, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("card/breakdown");
		string joined = string.Empty;
		for (int i = 0; i < args.Count; i++) {
			if (i != 0) {
				joined += "_";
			}
			joined += args[i];
		}
		param.AddPair (joined);
		param.AddArg (joined);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// Same "_" joining as RemovePet, sent to the skill route; the joined string is both the pair
	/// and the arg.
	/// </summary>
	public void RemoveSkill (System.Collections.Generic.List<string> args, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("skill/breakdown");
		string joined = string.Empty;
		for (int i = 0; i < args.Count; i++) {
			if (i != 0) {
				joined += "_";
			}
			joined += args[i];
		}
		param.AddPair (joined);
		param.AddArg (joined);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// Same "_" joining as RemovePet, sent to the equipment sale route.
	/// </summary>
	public void RemoveEquipment (System.Collections.Generic.List<string> args, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("equipment/sale");
		string joined = string.Empty;
		for (int i = 0; i < args.Count; i++) {
			if (i != 0) {
				joined += "_";
			}
			joined += args[i];
		}
		param.AddPair (joined);
		param.AddArg (joined);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// Joins the dictionary keys with "_" and ignores the values. The separator check uses
	/// joined.Length, so an empty first key means no separator goes before the second key.
	/// </summary>
	public void Melt (System.Collections.Generic.Dictionary<string, string> dic, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("melt/drop");
		string joined = string.Empty;
		foreach (string key in dic.Keys) {
			if (joined.Length != 0) {
				joined += "_";
			}
			joined += key;
		}
		param.AddPair (joined);
		param.AddArg (joined);
		NetworkCtrl.Post (param, handler);
	}

	public void MeltEquipment (System.Collections.Generic.Dictionary<string, string> dic, ResponseHandler handler) { }

	/// <summary>
	/// The single id is both the pair and the arg.
	/// </summary>
	public void MeltDown (string id, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("melt/down");
		param.AddPair (id);
		param.AddArg (id);
		NetworkCtrl.Post (param, handler);
	}

	public void EnterMystery (ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("mystery/enter");
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// The refresh type is sent as given and recorded as an arg.
	/// </summary>
	public void RefreshMystery (int type, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("mystery/refresh");
		param.AddPair (type);
		param.AddArg (type);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// Only index and id reach the pairs. payType and price are recorded as args alongside index
	/// but are not sent as pairs.
	/// </summary>
	public void BuyInMystery (int payType, int price, int index, string id, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("mystery/buy");
		param.AddPair (index);
		param.AddPair (id);
		param.AddArg (payType);
		param.AddArg (price);
		param.AddArg (index);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// The index is sent as a string pair as given, with no offset applied.
	/// </summary>
	public void GachaStoneFree (int index, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("stone/drop");
		param.AddPair (index.ToString ());
		NetworkCtrl.Post (param, handler);
	}

	public void GachaStoneGems (ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("stone/costgemsdrop");
		NetworkCtrl.Post (param, handler);
	}

	public void GachaTenStone (ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("stone/tendrop");
		NetworkCtrl.Post (param, handler);
	}

	public void GachaSkillTenTimes (ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("skill/tendrop");
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// The choice depends on shared state in ServerGacha as well as on type.
	/// </summary>
	public void GachaSkillOnce (int type, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		// The first-normal route is used only when type is 0 or 7 and wasSettingNormalSkill is
		// false. For example, type 3 always takes skill/drop with pair "3", while type 7 takes
		// skill/firstnormaldrop until that flag is set.
		if (ServerGacha.Instance.wasSettingNormalSkill || (type != 0 && type != 7)) {
			param.AddPair ("skill/drop");
			param.AddPair (type.ToString ());
			param.AddArg ("drop");
		} else {
			// This branch sends no type pair; the route alone identifies the request. The arg
			// string records which branch ran.
			param.AddPair ("skill/firstnormaldrop");
			param.AddArg ("firstnormaldrop");
		}
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// Chooses between the first-draw and the normal-draw route for the given gacha type, using
	/// ServerGacha flags and the GameGacha remaining-time data. The type's integer value is then
	/// added after the route in every branch.
	/// </summary>
	public void GachaPet (GachaType type, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		if (type == GachaType.NORMAL) {
			// NORMAL depends only on wasSetting10Li: while it is false the draw goes to
			// card/firstdrop.
			if (!ServerGacha.Instance.wasSetting10Li) {
				param.AddPair ("card/firstdrop");
				param.AddArg ("firstdrop");
			} else {
				param.AddPair ("card/drop");
				param.AddArg ("drop");
			}
		} else if (type == GachaType.GOOD) {
			// For GOOD, a positive leftTime in the GameGacha entry for this type selects the paid
			// path, keyed on wasSetting100Li. Otherwise the free path is keyed on
			// wasSetting100LiFree.
			if (GameGacha.Instance.datas[type].leftTime > 0) {
				if (!ServerGacha.Instance.wasSetting100Li) {
					param.AddPair ("card/firstdrop");
					param.AddArg ("firstdrop");
				} else {
					param.AddPair ("card/drop");
					param.AddArg ("drop");
				}
			} else if (!ServerGacha.Instance.wasSetting100LiFree) {
				param.AddPair ("card/firstdrop");
				// The route matches the paid first draw, but the arg "firstdropfree" records that
				// the free path was taken.
				param.AddArg ("firstdropfree");
			} else {
				param.AddPair ("card/drop");
				param.AddArg ("drop");
			}
		} else if (type == GachaType.GREAT) {
			// For GREAT, only a positive leftTime with wasSettingWanLi false leads to
			// card/firstdrop. Every other case sends card/drop.
			if (GameGacha.Instance.datas[type].leftTime > 0) {
				if (!ServerGacha.Instance.wasSettingWanLi) {
					param.AddPair ("card/firstdrop");
					param.AddArg ("firstdrop");
				} else {
					param.AddPair ("card/drop");
					param.AddArg ("drop");
				}
			} else {
				param.AddPair ("card/drop");
				param.AddArg ("drop");
			}
		}
		// The type goes after whichever route was chosen. A type that matches none of the three
		// branches adds no route, so this becomes the first pair.
		param.AddPair (((int)type).ToString ());
		param.AddArg ((int)type);
		NetworkCtrl.Post (param, handler);
	}

	public void GachaPetTen (ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("card/tendrop");
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// The level is sent as given and recorded as an arg.
	/// </summary>
	public void GetLevelUpPrices (int level, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("levelaward");
		param.AddPair (level.ToString ());
		param.AddArg (level);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// The train type is shifted to one-based in both the pair and the arg, so type 0 is sent as 1.
	/// </summary>
	public void CheckTrain (string id, int type, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("card/foster");
		param.AddPair (id);
		param.AddPair (type + 1);
		param.AddArg (id);
		param.AddArg (type + 1);
		NetworkCtrl.Post (param, handler);
	}

	public void ConfirmTrain (string id, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("card/replacefoster");
		param.AddPair (id);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// Unlike CheckTrain, type is sent unshifted and nothing is recorded as an arg.
	/// </summary>
	public void CheckPotential (string id, int type, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("card/potential");
		param.AddPair (id);
		param.AddPair (type);
		NetworkCtrl.Post (param, handler);
	}

	public void ConfirmPotential (string id, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("card/replacepotential");
		param.AddPair (id);
		NetworkCtrl.Post (param, handler);
	}

	public void Evolution (string id, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("card/evolution");
		param.AddPair (id);
		param.AddArg (id);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// otherIds are joined with "_". An empty list is sent as "0" so that the pair is never empty:
	/// ["c1","c2"] gives "c1_c2", and [] gives "0". bundleCount appears only among the args.
	/// </summary>
	public void Advanced (string mainId, System.Collections.Generic.List<string> otherIds, int bundleCount, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("card/advanced");
		param.AddPair (mainId);
		string joined = string.Empty;
		if (otherIds.Count == 0) {
			joined = "0";
		} else {
			for (int i = 0; i < otherIds.Count; i++) {
				if (joined.Length == 0) {
					joined += otherIds[i];
				} else {
					joined += "_";
					joined += otherIds[i];
				}
			}
		}
		param.AddPair (joined);
		param.AddArg (mainId);
		param.AddArg (joined);
		param.AddArg (bundleCount);
		NetworkCtrl.Post (param, handler);
	}

	public void ShowRank (ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("rank/getrank");
		NetworkCtrl.Post (param, handler);
	}

	public void ChallengeRank (string roleId, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("rank/challenge");
		param.AddPair (roleId);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// The challenge result state is sent as an integer pair, with no arg.
	/// </summary>
	public void SubmitRankChallengeResult (int state, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("rank/endchallenge");
		param.AddPair (state);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// count goes first and dropId second, in both the pairs and the args.
	/// </summary>
	public void ExchangeNew (int count, string dropId, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("rank/exchangescore");
		param.AddPair (count);
		param.AddPair (dropId);
		param.AddArg (count);
		param.AddArg (dropId);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// The award type is sent as given and recorded as an arg.
	/// </summary>
	public void GetRankAward (int type, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("rank/award");
		param.AddPair (type);
		param.AddArg (type);
		NetworkCtrl.Post (param, handler);
	}

	public void RefreshScore (ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("rank/collectionarenascore");
		NetworkCtrl.Post (param, handler);
	}

	public void RankViewSomeOne (string roleId, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("rank/detail");
		param.AddPair (roleId);
		NetworkCtrl.Post (param, handler);
	}

	public void FinishDialogueQuest (string questID, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("quest/finish");
		param.AddPair (questID);
		NetworkCtrl.Post (param, handler);
	}

	public void GetMainQuestAward (string questID, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("quest/award");
		param.AddPair (questID);
		param.AddArg (questID);
		NetworkCtrl.Post (param, handler);
	}

	public void GetAchieveQuestAward (string questID, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("quest/awardachieve");
		param.AddPair (questID);
		param.AddArg (questID);
		NetworkCtrl.Post (param, handler);
	}

	public void LevelUpAndUpDateAchieve (ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("quest/levelupgetopenachieve");
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// Like SetNameAndModel, it reads InitData.Instance.deviceId instead of taking the device id as
	/// a parameter. The chosen pet id follows the device id.
	/// </summary>
	public void ChooseFirstPet (string PetId, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Login);
		param.AddPair ("cardpayserver/regist/dosettingcard");
		param.AddPair (InitData.Instance.deviceId);
		param.AddPair (PetId.ToString ());
		NetworkCtrl.Post (param, handler);
	}

	public void DailyQuestRefreshData (ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("dailytask/enter");
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// The award id is both the pair and the arg.
	/// </summary>
	public void GetDailyQuestAward (string awardId, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("dailytask/award");
		param.AddPair (awardId);
		param.AddArg (awardId);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// No pair follows the route; the only value is the arg index - 1, so index 1 is recorded as 0.
	/// </summary>
	public void Slot (int index, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("slotmachine/getresultgem");
		param.AddArg (index - 1);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// The index is recorded only as an arg; the route is the single pair.
	/// </summary>
	public void Eat (int index, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("stage/staminaaward");
		param.AddArg (index);
		NetworkCtrl.Post (param, handler);
	}

	public void Sign (ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("daily/award");
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// dayIndex is sent as a string pair and recorded as an integer arg.
	/// </summary>
	public void EightDayAward (int dayIndex, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("gift/award");
		param.AddPair (dayIndex.ToString ());
		param.AddArg (dayIndex);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// A fixed set of pet ids maps to a position number: "pet10001_2" gives 1, "pet10004_2" gives 2
	/// and "pet10007_2" gives 3. Any other id matches no case, and the request is posted with the
	/// route alone.
	/// </summary>
	public void EightTwoDayAward (string petId, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("gift/awardlogin");
		switch (petId) {
		case "pet10001_2":
			param.AddPair (1);
			break;
		case "pet10004_2":
			param.AddPair (2);
			break;
		case "pet10007_2":
			param.AddPair (3);
			break;
		}
		NetworkCtrl.Post (param, handler);
	}

	public void OpBuy (string dropId, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("op/buy");
		param.AddPair (dropId);
		param.AddArg (dropId);
		NetworkCtrl.Post (param, handler);
	}

	public void OpDownload (ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("op/opdownload");
		NetworkCtrl.Post (param, handler);
	}

	public void OpAwardCost (ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("op/awardcost");
		NetworkCtrl.Post (param, handler);
	}

	public void OpAwardCharge (ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("op/awardcharge");
		NetworkCtrl.Post (param, handler);
	}

	public void DailyCharge (ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("op/awarddailycharge");
		NetworkCtrl.Post (param, handler);
	}

	public void ChargeGift (string id, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("op/awardstore");
		param.AddPair (id);
		param.AddArg (id);
		NetworkCtrl.Post (param, handler);
	}

	public void GetChargeGiftRank (ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("op/getopstoretop20");
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// The draw count is part of the route string itself ("/1" here, "/10" in DrawTenZhuanPan), not
	/// a separate pair.
	/// </summary>
	public void DrawOneZhuanPan (ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("op/awardcircle/1");
		NetworkCtrl.Post (param, handler);
	}

	public void DrawTenZhuanPan (ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("op/awardcircle/10");
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// The drop id is both the pair and the arg.
	/// </summary>
	public void GetZhuanPanAwark (string dropId, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("op/awardlucky");
		param.AddPair (dropId);
		param.AddArg (dropId);
		NetworkCtrl.Post (param, handler);
	}

	public void GetFuLiAward (ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("op/awardbonus");
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// gems is sent as a string pair after the field id, but only fieldID is recorded as an arg.
	/// </summary>
	public void EnterBattle (string fieldID, int gems, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("stage/enter");
		param.AddPair (fieldID);
		param.AddPair (gems.ToString ());
		param.AddArg (fieldID);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// Only the star count is sent as a pair. fieldID is recorded only among the args, together
	/// with stars as a string.
	/// </summary>
	public void BattleWin (string fieldID, int stars, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("stage/end");
		param.AddPair (stars.ToString ());
		param.AddArg (fieldID);
		param.AddArg (stars.ToString ());
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// The purchase count is the fixed pair "5" after the field id.
	/// </summary>
	public void BattleBuyFiveCount (string fieldId, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("stage/buy");
		param.AddPair (fieldId);
		param.AddPair ("5");
		param.AddArg (fieldId);
		NetworkCtrl.Post (param, handler);
	}

	public void BattleClearAward (string battleId, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("stage/awardclearstage");
		param.AddPair (battleId);
		param.AddArg (battleId);
		NetworkCtrl.Post (param, handler);
	}

	public void BattleFullStarAward (string battleId, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("stage/award");
		param.AddPair (battleId);
		param.AddArg (battleId);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// count is sent as an integer pair after the field id, and both values are recorded as args.
	/// </summary>
	public void BattleQuickFight (string fieldId, int count, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("sweep/sweepdrop");
		param.AddPair (fieldId);
		param.AddPair (count);
		param.AddArg (fieldId);
		param.AddArg (count);
		NetworkCtrl.Post (param, handler);
	}

	public void EnterEliteBattle (string battleId, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("elite/enter");
		param.AddPair (battleId);
		param.AddArg (battleId);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// state is sent as an integer pair and recorded as an arg.
	/// </summary>
	public void EliteBattleOver (int state, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("elite/end");
		param.AddPair (state);
		param.AddArg (state);
		NetworkCtrl.Post (param, handler);
	}

	public void EliteBuyCount (ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("elite/buy");
		NetworkCtrl.Post (param, handler);
	}

	public void EnterGoldBattle (string battleId, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("activity/gold/enter");
		param.AddPair (battleId);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// The result is sent as the pair 1 for a win and 0 for a loss, while the arg records the bool
	/// itself.
	/// </summary>
	public void EndGoldBattle (bool isWin, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("activity/gold/end");
		if (isWin) {
			param.AddPair (1);
		} else {
			param.AddPair (0);
		}
		param.AddArg (isWin);
		NetworkCtrl.Post (param, handler);
	}

	public void EnterFlashyMatch (string battleId, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("magnificent/enter");
		param.AddPair (battleId);
		NetworkCtrl.Post (param, handler);
	}

	public void FlashyMatchOver (int state, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("magnificent/end");
		param.AddPair (state);
		NetworkCtrl.Post (param, handler);
	}

	public void FlashyBuyCount (ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("magnificent/buy");
		NetworkCtrl.Post (param, handler);
	}

	public void RefreshPetTrainer (ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("card/pendingtrainer");
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// The card id, slot index and hours are all sent as string pairs, in that order, with no args.
	/// </summary>
	public void StartPetTrain (string cardId, int index, int hours, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("card/train");
		param.AddPair (cardId);
		param.AddPair (index.ToString ());
		param.AddPair (hours.ToString ());
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// EndPetTrain and EndPetOnce take the same kind of slot index but go to different routes
	/// (stoptrain and halttrain).
	/// </summary>
	public void EndPetTrain (int index, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("card/stoptrain");
		param.AddPair (index.ToString ());
		param.AddArg (index);
		NetworkCtrl.Post (param, handler);
	}

	public void EndPetOnce (int indexer, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("card/halttrain");
		param.AddPair (indexer.ToString ());
		param.AddArg (indexer);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// The index is recorded as an arg in string form here, while most other methods record ints
	/// directly.
	/// </summary>
	public void OpenTrainTrench (int index, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("card/opentraingridcostgems");
		param.AddPair (index.ToString ());
		param.AddArg (index.ToString ());
		NetworkCtrl.Post (param, handler);
	}

	public void DoExplore (ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("explore/doexplore");
		NetworkCtrl.Post (param, handler);
	}

	public void UpgradeExploreCritical (ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("explore/upgradecritical");
		NetworkCtrl.Post (param, handler);
	}

	public void FreshExplore (ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("explore/freshexplore");
		NetworkCtrl.Post (param, handler);
	}

	public void GetSceneRobot (ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("map/getpasser");
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// itemId then count, in both the pairs and the args.
	/// </summary>
	public void MallBuy (string itemId, int count, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("treasure/buy");
		param.AddPair (itemId);
		param.AddPair (count);
		param.AddArg (itemId);
		param.AddArg (count);
		NetworkCtrl.Post (param, handler);
	}

	public void UsePayCard (ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("treasure/usingpaycard");
		NetworkCtrl.Post (param, handler);
	}

	public void GM (int level, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("gm/upgrade");
		param.AddPair (level.ToString ());
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// The branch depends on ServerLuckyCat.Instance.settingRoulette. When it is true, a beckon
	/// with gemsCount is sent to the Logic target.
	/// </summary>
	public void CatBeckonOne (int gemsCount, ResponseHandler handler) {
		if (ServerLuckyCat.Instance.settingRoulette) {
			PostParam param = new PostParam (ServerUrlType.Logic);
			param.AddPair ("luckycat/normalbeckon");
			param.AddPair (gemsCount);
			param.AddArg ("normalbeckon");
			NetworkCtrl.Post (param, handler);
		} else {
			// When the flag is false, a setting request goes to the Login target instead, with no
			// beckon and without gemsCount. The same handler receives its response, so the handler
			// must cope with either reply.
			PostParam settingParam = new PostParam (ServerUrlType.Login);
			settingParam.AddPair ("cardloginserver/regist/dosettingroulette");
			settingParam.AddArg ("dosettingroulette");
			NetworkCtrl.Post (settingParam, handler);
		}
	}

	public void CatBeckonMany (ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("luckycat/batchbeckon");
		NetworkCtrl.Post (param, handler);
	}

	public void AskForBless (int id, ResponseHandler handler) { }

	public void AgreeBless (int id, ResponseHandler handler) { }

	public void DegreeBless (int id, ResponseHandler handler) { }

	public void CleanBeckonCD (ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("luckycat/deletecdtime");
		NetworkCtrl.Post (param, handler);
	}

	public void ReadBlessMessage (int roleId, ResponseHandler handler) { }

	public void LightTurnTable (ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("luckycat/lightup");
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// changeType is recorded only as an arg; the route is the single pair.
	/// </summary>
	public void ChangePlayerRoleType (int changeType, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("treasure/changeroletype");
		param.AddArg (changeType);
		NetworkCtrl.Post (param, handler);
	}

	public void SetPlayerSignature (string signature, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("friend/updatesignature?content=" + UnityEngine.WWW.EscapeURL (signature));
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// The role id is sent as a string pair, with no args.
	/// </summary>
	public void AppendFriend (int RoleId, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("friend/addfriend");
		param.AddPair (RoleId.ToString ());
		NetworkCtrl.Post (param, handler);
	}

	public void ApplyFriend (int RoleId, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("friend/applyfriend");
		param.AddPair (RoleId.ToString ());
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// RefuseFriend and DeleteFriend also record the role id as an arg, unlike AppendFriend and
	/// ApplyFriend.
	/// </summary>
	public void RefuseFriend (int RoleId, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("friend/refusefriend");
		param.AddPair (RoleId.ToString ());
		param.AddArg (RoleId);
		NetworkCtrl.Post (param, handler);
	}

	public void DeleteFriend (int RoleId, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("friend/deletefriend");
		param.AddPair (RoleId.ToString ());
		param.AddArg (RoleId);
		NetworkCtrl.Post (param, handler);
	}

	public void SearchFriend (string playerName, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("friend/search?nickname=" + UnityEngine.WWW.EscapeURL (playerName));
		NetworkCtrl.Post (param, handler);
	}

	public void ComblineSkillChip (string skillId, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("chip/comblineskillchip");
		param.AddPair (skillId);
		NetworkCtrl.Post (param, handler);
	}

	public void ComblineEquipmentChip (string equipmentId, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("chip/comblineequipmentchip");
		param.AddPair (equipmentId);
		NetworkCtrl.Post (param, handler);
	}

	public void CombineCardChip (string cardId, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("chip/comblinecardchip");
		param.AddPair (cardId);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// The item id is both the pair and the arg.
	/// </summary>
	public void UseItem (string id, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("treasure/cost");
		param.AddPair (id);
		param.AddArg (id);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// Uses the same route and pair shape as UseItem, sending the box id. keyId is recorded only as
	/// an arg.
	/// </summary>
	public void HuntTreaesureOnce (string boxId, string keyId, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("treasure/cost");
		param.AddPair (boxId);
		param.AddArg (boxId);
		param.AddArg (keyId);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// The args are recorded as boxId, keyId, totalGems, buyBoxCount, which differs from the
	/// parameter order for the last two. Only boxId is sent as a pair.
	/// </summary>
	public void HuntTreasureTen (string boxId, string keyId, int buyBoxCount, int totalGems, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("treasure/tencost");
		param.AddPair (boxId);
		param.AddArg (boxId);
		param.AddArg (keyId);
		param.AddArg (totalGems);
		param.AddArg (buyBoxCount);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// indexStr is passed through as a ready-made string pair after the item id.
	/// </summary>
	public void UserBestGift (string itemId, string indexStr, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("treasure/costspecialgiftpackage");
		param.AddPair (itemId);
		param.AddPair (indexStr);
		NetworkCtrl.Post (param, handler);
	}

	public void InfectRefreshMonster (string messageId, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("infect/refresh");
		param.AddPair (messageId);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// A fixed "1" pair follows the message id.
	/// </summary>
	public void InfectSendFriend (string messageId, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("infect/notifyfriends");
		param.AddPair (messageId);
		param.AddPair ("1");
		param.AddArg (messageId);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// type is sent as a pair but not recorded as an arg; only messageId is.
	/// </summary>
	public void InfectPreHit (string messageId, int type, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("infect/prehit");
		param.AddPair (messageId);
		param.AddPair (type);
		param.AddArg (messageId);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// The damage value goes as a string pair and as an integer arg.
	/// </summary>
	public void InfectHitMonter (string messageId, int hitHp, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("infect/hit");
		param.AddPair (messageId);
		param.AddPair (hitHp.ToString ());
		param.AddArg (messageId);
		param.AddArg (hitHp);
		NetworkCtrl.Post (param, handler);
	}

	public void InfectBuyEnergy (ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("infect/buy");
		NetworkCtrl.Post (param, handler);
	}

	public void InfectGetHitReward (string messageId, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("infect/billing");
		param.AddPair (messageId);
		param.AddArg (messageId);
		NetworkCtrl.Post (param, handler);
	}

	public void InfectPrestigeReset (ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("infect/resetprestigeaward");
		NetworkCtrl.Post (param, handler);
	}

	public void InfectGetPrestigeReward (ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("infect/awardprestigebonus");
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// The group type is sent as a string pair and recorded as an integer arg. InfectGetDpsRank has
	/// the same shape with a different route.
	/// </summary>
	public void InfectGetPrestigeRank (int groupType, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("infect/getinfectrankbyprestigescore");
		param.AddPair (groupType.ToString ());
		param.AddArg (groupType);
		NetworkCtrl.Post (param, handler);
	}

	public void InfectGetDpsRank (int groupType, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("infect/getinfectrankbybeatscore");
		param.AddPair (groupType.ToString ());
		param.AddArg (groupType);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// The exchange index is sent as given, with no offset.
	/// </summary>
	public void InfectExchangeMerit (int index, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("infect/exchangemerit");
		param.AddPair (index.ToString ());
		param.AddArg (index);
		NetworkCtrl.Post (param, handler);
	}

	public void StartCopter (ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("tower/start");
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// The difficulty is sent as its integer value in the pairs, but the enum value itself is
	/// recorded as an arg. isJump appears only among the args.
	/// </summary>
	public void CopterWin (ChallengeDifficulty difficulty, int star, bool isJump, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("tower/win");
		param.AddPair ((int)difficulty);
		param.AddPair (star);
		param.AddArg (difficulty);
		param.AddArg (star);
		param.AddArg (isJump);
		NetworkCtrl.Post (param, handler);
	}

	public void CopterFailure (ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("tower/failure");
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// The rank type is sent as its integer value and also recorded as that integer.
	/// </summary>
	public void CopterRank (TowerRankType type, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("tower/gettowerrankbymaxpoint");
		param.AddPair ((int)type);
		param.AddArg ((int)type);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// The EnhanceType integer comes first, then the bool spelled out as the string "true" or
	/// "false", which is used both as a pair and as an arg.
	/// </summary>
	public void AddProperty (EnhanceType type, bool isCostEnergh, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("tower/addproperty");
		param.AddPair ((int)type);
		if (isCostEnergh) {
			param.AddPair ("true");
			param.AddArg ("true");
		} else {
			param.AddPair ("false");
			param.AddArg ("false");
		}
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// The email id is both the pair and the arg.
	/// </summary>
	public void EmailSetRead (string emailId, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("email/read");
		param.AddPair (emailId.ToString ());
		param.AddArg (emailId);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// The friend id and the escaped mail text share a single pair, as "id?content=text".
	/// </summary>
	public void SendMail (int friendId, string mail, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("email/sendmail");
		param.AddPair (friendId.ToString () + "?content=" + UnityEngine.WWW.EscapeURL (mail));
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// Pairs and args are both roleId then mailId.
	/// </summary>
	public void DeleteOnceMail (string roleId, string mailId, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("email/deleteoncemail");
		param.AddPair (roleId);
		param.AddPair (mailId);
		param.AddArg (roleId);
		param.AddArg (mailId);
		NetworkCtrl.Post (param, handler);
	}

	public void DeletePlayerMail (string roleId, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("email/deleteplayermail");
		param.AddPair (roleId);
		param.AddArg (roleId);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// Same layout as SendMail: the friend id and the escaped message text share one pair, on the
	/// message route.
	/// </summary>
	public void SendMessage (int friendId, string message, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("message/sendmessage");
		param.AddPair (friendId.ToString () + "?content=" + UnityEngine.WWW.EscapeURL (message));
		NetworkCtrl.Post (param, handler);
	}

	public void AlmanacGetAward (string id, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("illustration/drop");
		param.AddPair (id.ToString ());
		param.AddArg (id);
		NetworkCtrl.Post (param, handler);
	}

	public void Charge (int gemsCount, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("treasure/buygems");
		param.AddPair (gemsCount);
		NetworkCtrl.Post (param, handler);
	}

	public void WeekCardSign (ResponseHandler handler) { }

	public void MonthCardSign (ResponseHandler handler) { }

	public void AvoidWar (ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("medal/protectedself");
		NetworkCtrl.Post (param, handler);
	}

	public void GetMedalRecommendList (string chipId, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("medal/recommend");
		param.AddPair (chipId);
		param.AddArg (chipId);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// The flag picks the route and an arg tag that records which one was chosen. The medal id
	/// follows in both cases, as the pair after the route and as the second arg.
	/// </summary>
	public void CombineMedal (string medalId, bool isNormalInterface, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		if (isNormalInterface) {
			param.AddPair ("medal/combine");
			param.AddArg ("normalInterface");
		} else {
			param.AddPair ("medal/freshmancombine");
			param.AddArg ("freshmanInterface");
		}
		param.AddPair (medalId);
		param.AddArg (medalId);
		NetworkCtrl.Post (param, handler);
	}

	public void FinishMedal (string medalId, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("medal/refreshcombine");
		param.AddPair (medalId);
		param.AddArg (medalId);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// Note the order: roleId is added before medalChipId, the reverse of the parameter list. No
	/// args are recorded.
	/// </summary>
	public void GrabMedal (string medalChipId, string roleId, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("medal/wrest");
		param.AddPair (roleId);
		param.AddPair (medalChipId);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// A win is sent as 1 and a loss as 0. No arg is recorded.
	/// </summary>
	public void SubmitMedalResult (bool isWin, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("medal/endwrest");
		if (isWin) {
			param.AddPair (1);
		} else {
			param.AddPair (0);
		}
		NetworkCtrl.Post (param, handler);
	}

	public void MiaoMiaoOnce (ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("fortune/singledrop");
		NetworkCtrl.Post (param, handler);
	}

	public void MiaoMiaoMul (ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("fortune/batchdrop");
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// The skill slot is sent one-based, so index 0 becomes 1.
	/// </summary>
	public void GetSkillMainList (string cardId, int index, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("art/getartids");
		param.AddPair (cardId);
		param.AddPair (index + 1);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// The pair uses index + 1 while the arg keeps the raw index. For example, index 2 is sent as 3
	/// and recorded as 2. gold appears only among the args.
	/// </summary>
	public void RefSkillMainList (string cardId, int index, int gold, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("art/refresh");
		param.AddPair (cardId);
		param.AddPair (index + 1);
		param.AddArg (cardId);
		param.AddArg (index);
		param.AddArg (gold);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// Same split as RefSkillMainList: the pair is index + 1 and the arg is the raw index.
	/// </summary>
	public void RotateSkill (string cardId, int index, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("art/forward");
		param.AddPair (cardId);
		param.AddPair (index + 1);
		param.AddArg (cardId);
		param.AddArg (index);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// skillId is recorded only as an arg. The pairs stop at the one-based slot.
	/// </summary>
	public void ResetSkill (string cardId, int index, string skillId, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("art/reset");
		param.AddPair (cardId);
		param.AddPair (index + 1);
		param.AddArg (cardId);
		param.AddArg (index);
		param.AddArg (skillId);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// Pairs only, with the slot sent one-based; no args are recorded.
	/// </summary>
	public void CancelResetSkill (string cardId, int index, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("art/cancelreset");
		param.AddPair (cardId);
		param.AddPair (index + 1);
		NetworkCtrl.Post (param, handler);
	}

	public void CaptrueEnterField (string fieldId, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("catch/enter");
		param.AddPair (fieldId);
		param.AddArg (fieldId);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// The bool result is sent as 1 or 0, and the same integer is recorded as an arg.
	/// </summary>
	public void CaptrueFieldOver (bool result, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("catch/end");
		if (result) {
			param.AddPair (1);
			param.AddArg (1);
		} else {
			param.AddPair (0);
			param.AddArg (0);
		}
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// The capture type goes as a string pair and as an integer arg.
	/// </summary>
	public void DoPetCaptrue (string petInsId, int type, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("catch/docatch");
		param.AddPair (petInsId);
		param.AddPair (type.ToString ());
		param.AddArg (petInsId);
		param.AddArg (type);
		NetworkCtrl.Post (param, handler);
	}

	public void DoGiveupPet (string petInsId, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("catch/giveup");
		param.AddPair (petInsId);
		param.AddArg (petInsId);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// The grid type is sent as given and recorded as an arg.
	/// </summary>
	public void BuyPetCaptrueGridIndex (int gridType, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("catch/buyindex");
		param.AddPair (gridType);
		param.AddArg (gridType);
		NetworkCtrl.Post (param, handler);
	}

	public void BuyEnterFieldCount (string fieldId, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("catch/buycount");
		param.AddPair (fieldId);
		param.AddArg (fieldId);
		NetworkCtrl.Post (param, handler);
	}

	public void GetGuildList (ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("guild/list");
		NetworkCtrl.Post (param, handler);
	}

	public void GetMyGuild (ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("guild/myguild");
		NetworkCtrl.Post (param, handler);
	}

	public void GetGuildBodyList (ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("guild/memberlist");
		NetworkCtrl.Post (param, handler);
	}

	public void AddGuild (string id, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("guild/applyaddguild");
		param.AddPair (id);
		param.AddArg (id);
		NetworkCtrl.Post (param, handler);
	}

	public void CancelAddGuild (string id, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("guild/canceladdguild");
		param.AddPair (id);
		param.AddArg (id);
		NetworkCtrl.Post (param, handler);
	}

	public void CreateGuild (string guildName, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("guild/newguild");
		param.AddPair (UnityEngine.WWW.EscapeURL (guildName));
		param.AddPair (NetBase.GetServerIndex ());
		param.AddArg (guildName);
		param.AddArg (NetBase.GetServerIndex ());
		NetworkCtrl.Post (param, handler);
	}

	public void ExitGuild (ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("guild/exit");
		NetworkCtrl.Post (param, handler);
	}

	public void FostExitGuild (string playerId, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("guild/kickout");
		param.AddPair (playerId);
		param.AddArg (playerId);
		NetworkCtrl.Post (param, handler);
	}

	public void TurnLeader (string playerId, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("guild/transfer");
		param.AddPair (playerId);
		param.AddArg (playerId);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// As in CreateGuild, the board text is escaped for the pair and recorded unescaped as the arg.
	/// </summary>
	public void EditBoard (string info, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("guild/edit");
		param.AddPair (UnityEngine.WWW.EscapeURL (info));
		param.AddArg (info);
		NetworkCtrl.Post (param, handler);
	}

	public void GetApplierList (ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("guild/getapplierlist");
		NetworkCtrl.Post (param, handler);
	}

	public void AgreeApply (string playerID, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("guild/agreeapplyguild");
		param.AddPair (playerID);
		param.AddArg (playerID);
		NetworkCtrl.Post (param, handler);
	}

	public void DisagreeApply (string playerID, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("guild/disagreeapplyguild");
		param.AddPair (playerID);
		param.AddArg (playerID);
		NetworkCtrl.Post (param, handler);
	}

	public void GetMyGuildActivity (ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("guild/myguilddata");
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// The player id and the integer position go in the same order as pairs and as args.
	/// </summary>
	public void SetGuildBodyState (string playerID, int position, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("guild/setposition");
		param.AddPair (playerID);
		param.AddPair (position);
		param.AddArg (playerID);
		param.AddArg (position);
		NetworkCtrl.Post (param, handler);
	}

	public void RefreshGuildShop (ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("guild/refreshshop");
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// positionId and goodId are both sent as pairs, but only positionId is recorded as an arg.
	/// </summary>
	public void GuildShopBuy (int positionId, string goodId, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("guild/buy");
		param.AddPair (positionId);
		param.AddPair (goodId);
		param.AddArg (positionId);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// The number of blessings is sent as given, with no arg.
	/// </summary>
	public void GuildBless (int times, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("guild/awardcircle");
		param.AddPair (times);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// The contribution type is sent as given and recorded as an arg.
	/// </summary>
	public void GuildContribute (int type, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("guild/addcontribution");
		param.AddPair (type);
		param.AddArg (type);
		NetworkCtrl.Post (param, handler);
	}

	public void GuildLevelUp (string guildID, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("guild/addlevel");
		param.AddPair (guildID);
		NetworkCtrl.Post (param, handler);
	}

	public void GuildRefreshBoss (ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("guild/refreshboss");
		NetworkCtrl.Post (param, handler);
	}

	public void GuildBossPreHit (string Id, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("guild/prehit");
		param.AddArg (Id);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// The hit value is sent as an integer pair and recorded as an arg.
	/// </summary>
	public void GuildBossHit (int hit, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("guild/hit");
		param.AddPair (hit);
		param.AddArg (hit);
		NetworkCtrl.Post (param, handler);
	}

	public void GuildHitRank (ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("guild/beatlist");
		NetworkCtrl.Post (param, handler);
	}

	public void SDKRequestPayOrder (SDKPackage orderData, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Pay);
		SDKManager.payCardType = orderData.payType;
	}

	/// <summary>
	/// Only the card id is sent as a pair. materialId is recorded only as an arg.
	/// </summary>
	public void SkillRiseSegment (string cardid, string materialId, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("art/sectionup");
		param.AddPair (cardid);
		param.AddArg (cardid);
		param.AddArg (materialId);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// Targets the Pay server with the server id and the device id as pairs, and writes a fixed
	/// line to the Unity log before posting.
	/// </summary>
	public void SendBadPlayer (int serverId, string deviceId, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Pay);
		param.AddPair ("cardpayserver/prelogin/getbandevice");
		param.AddPair (serverId);
		param.AddPair (deviceId);
		UnityEngine.Debug.Log ("Bad Player");
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// Does not post a request itself. Based on loginData.enLoginType it calls a method on the
	/// "InitBase" type through MonoManager.Ins.InvokeDllMethod, passing loginData and handler
	/// wrapped in ParamData with their declared types.
	/// </summary>
	public void SDKLogin (SDKPackage loginData, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Pay);
		EnLoginType loginType = loginData.enLoginType;
		// Only GuestLogin, FacebookLogin and EmailLogin are handled. Any other login type invokes
		// nothing, so handler is never called for it.
		switch (loginType) {
		case EnLoginType.GuestLogin:
			MonoManager.Ins.InvokeDllMethod ("InitBase", "SDKGuestLogin", true, new ParamData[] { new ParamData (typeof(SDKPackage), loginData), new ParamData (typeof(ResponseHandler), handler) });
			break;
		case EnLoginType.FacebookLogin:
			MonoManager.Ins.InvokeDllMethod ("InitBase", "SDKFBLogin", true, new ParamData[] { new ParamData (typeof(SDKPackage), loginData), new ParamData (typeof(ResponseHandler), handler) });
			break;
		case EnLoginType.EmailLogin:
			MonoManager.Ins.InvokeDllMethod ("InitBase", "SDKEmailLogin", true, new ParamData[] { new ParamData (typeof(SDKPackage), loginData), new ParamData (typeof(ResponseHandler), handler) });
			break;
		}
	}

	public void GameLogout (ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Login);
		param.AddPair ("login/dologout");
		NetworkCtrl.Post (param, handler);
	}

	public void GetFirstPayAward (ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("treasure/awardfirstpay");
		NetworkCtrl.Post (param, handler);
	}

	public void DailySignin (ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("daily/signin");
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// The skill slot is offset by 2 in the pair, so skillIndex 0 is sent as 2 and 1 as 3, while
	/// the arg keeps the raw skillIndex.
	/// </summary>
	public void UnLockSkill (string cardId, int skillIndex, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("card/unlockskill");
		param.AddPair (cardId);
		param.AddPair (skillIndex + 2);
		param.AddArg (cardId);
		param.AddArg (skillIndex);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// Goes to the Chat target. The room name is carried as the room query value inside the route
	/// pair.
	/// </summary>
	public void ChatLoadInfo (string DesServerName, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Chat);
		param.AddPair ("cardchatserver/load?room=" + DesServerName);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// Room and message are carried as the room and message query values of one route pair.
	/// </summary>
	public void ChatSendMessage (string DesServerName, string DesContent, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Chat);
		param.AddPair ("cardchatserver/send?room=" + DesServerName + "&message=" + DesContent);
		NetworkCtrl.Post (param, handler);
	}

	public void LoadGuildInfo (string DesServerName, string guildId, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Chat);
		param.AddPair ("cardchatserver/loadguild?room=" + DesServerName + "&guild=" + guildId);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// Adds the guild query value between room and message; LoadGuildInfo uses the same room and
	/// guild values without a message.
	/// </summary>
	public void SendGuildMessage (string DesServerName, string guildId, string DesContent, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Chat);
		param.AddPair ("cardchatserver/sendguild?room=" + DesServerName + "&guild=" + guildId + "&message=" + DesContent);
		NetworkCtrl.Post (param, handler);
	}

	public void GetShareAward (ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("social/doshare");
		NetworkCtrl.Post (param, handler);
	}

	public void GetFiveStarAward (ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("social/docomment");
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// A missing partner is sent as the pair "0" and recorded as an empty string. A given partnerId
	/// is used for both. For example, null gives pairs cardInsId, "0".
	/// </summary>
	public void MatchPartner (string cardInsId, string partnerId, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("card/matchpartner");
		param.AddPair (cardInsId);
		param.AddArg (cardInsId);
		if (string.IsNullOrEmpty (partnerId)) {
			param.AddPair ("0");
			param.AddArg (string.Empty);
		} else {
			param.AddPair (partnerId);
			param.AddArg (partnerId);
		}
		NetworkCtrl.Post (param, handler);
	}

	public void EquipIdentify (string equipId, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("equipment/identify");
		param.AddPair (equipId);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// Both id lists come in already joined by the caller.
	/// </summary>
	public void EquipRefine (string equipId, string matEntityIds, string eqchipIds, ResponseHandler handler) {
		// When both lists are empty the method returns before building a request, so nothing is
		// posted and handler is never invoked.
		if (matEntityIds == string.Empty && eqchipIds == string.Empty) {
			return;
		}
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("equipment/refine");
		param.AddPair (equipId);
		// An empty side is sent as "0" so that both positions are always filled. For example, ("",
		// "c1_c2") gives pairs equipId, "0", "c1_c2".
		if (matEntityIds == string.Empty) {
			param.AddPair ("0");
		} else {
			param.AddPair (matEntityIds);
		}
		if (eqchipIds == string.Empty) {
			param.AddPair ("0");
		} else {
			param.AddPair (eqchipIds);
		}
		NetworkCtrl.Post (param, handler);
	}

	public void StoneGold (string id, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("op/awardstonegold");
		param.AddPair (id);
		param.AddArg (id);
		NetworkCtrl.Post (param, handler);
	}

	public void OpEquipment (string id, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("op/awardequipmentstrength");
		param.AddPair (id);
		param.AddArg (id);
		NetworkCtrl.Post (param, handler);
	}

	public void OpSkillFresh (string id, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("op/awardskillfresh");
		param.AddPair (id);
		param.AddArg (id);
		NetworkCtrl.Post (param, handler);
	}

	public void OpPetAdv (string id, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("op/awardpetadvance");
		param.AddPair (id);
		param.AddArg (id);
		NetworkCtrl.Post (param, handler);
	}

	public void OpPetEvo (string id, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("op/awardpetevolve");
		param.AddPair (id);
		param.AddArg (id);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// The built parameters are written to the Unity log through GetParamString before posting.
	/// </summary>
	public void QiangZhiFresh (string freshType, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("op/freshpot");
		param.AddPair (freshType);
		param.AddArg (freshType);
		UnityEngine.Debug.Log ("PostParam====" + param.GetParamString ());
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// Only dropId is sent as a pair. index is recorded as the second arg.
	/// </summary>
	public void JiFenExchange (int index, string dropId, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("op/awardpot");
		param.AddPair (dropId);
		param.AddArg (dropId);
		param.AddArg (index);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// Only idx is sent as a pair. freetimes is recorded as an arg after idx.
	/// </summary>
	public void SaveBrokenPotPoistion (string freetimes, string idx, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("op/breakpot");
		param.AddPair (idx);
		param.AddArg (idx);
		param.AddArg (freetimes);
		NetworkCtrl.Post (param, handler);
	}

	public void SaveZjgAward (ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("op/savepot");
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// The deputy pet id is added before the main pet id, in both the pairs and the args, which is
	/// the reverse of the parameter order.
	/// </summary>
	public void PetInherit (string mainPetInsID, string deputyPetInsID, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("card/cardinheritance");
		param.AddPair (deputyPetInsID);
		param.AddPair (mainPetInsID);
		param.AddArg (deputyPetInsID);
		param.AddArg (mainPetInsID);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// The practice type and consume type are sent as integers, followed by one pair that lists
	/// every entry as "id-count" joined with "_". For example, entries (a,3) and (b,1) give
	/// "a-3_b-1", and an empty list gives an empty string.
	/// </summary>
	public void Cultivate (PracticeType type, ConsumeType consumeType, System.Collections.Generic.List<CultivateCtrl> cultivateCtrls, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("card/cultivate");
		param.AddPair ((int)type);
		param.AddPair ((int)consumeType);
		string joined = string.Empty;
		for (int i = 0; i < cultivateCtrls.Count; i++) {
			if (joined.Length > 0) {
				joined += "_";
			}
			joined += cultivateCtrls[i].id + "-" + cultivateCtrls[i].count;
		}
		param.AddPair (joined);
		param.AddArg ((int)type);
		param.AddArg ((int)consumeType);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// Calls GameHeart.ins.ChangeHeartTime(3f) before building the request. The receipt string is
	/// placed in the base64Sign query value of the Pay route pair.
	/// </summary>
	public void RequestAppStorePay (string base64, ResponseHandler handler) {
		GameHeart.ins.ChangeHeartTime (3f);
		PostParam param = new PostParam (ServerUrlType.Pay);
		param.AddPair ("cardpayserver/engapple/pay?base64Sign=" + base64);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// Copies the original JSON, product id, signature and purchase state (as an int) from the
	/// purchase into a PurchaseCheck. googleOrderId is stored before anything is sent.
	/// </summary>
	public void RequestGooglePay (GooglePurchase purchase, ResponseHandler handler) {
		PurchaseCheck check = new PurchaseCheck ();
		check.orginalJson = purchase.originalJson;
		check.productId = purchase.productId;
		check.sign = purchase.signature;
		check.status = (int)purchase.purchaseState;
		googleOrderId = purchase.orderId;
		// The check object is serialized with JsonUtil, and the resulting string is passed through
		// PELTERIA_Helper.DESEncryptToJava. That output becomes the base64Sign query value of the
		// Pay route.
		string sign = JsonUtil.SerializeObject (check);
		sign = PELTERIA_Helper.DESEncryptToJava (sign);
		PostParam param = new PostParam (ServerUrlType.Pay);
		param.AddPair ("cardpayserver/engoogle/finishengoogle?base64Sign=" + sign);
		NetworkCtrl.Post (param, handler);
	}

	/// <summary>
	/// Sends the same route and pair as RegistWithDevice.
	/// </summary>
	public void RegistDevice (string deviceId, ResponseHandler handler) {
		PostParam param = new PostParam (ServerUrlType.Login);
		param.AddPair ("cardpayserver/regist/doregistdevice");
		param.AddPair (deviceId);
		NetworkCtrl.Post (param, handler);
	}

	private static System.Collections.Generic.Dictionary<string, int> pm;
}
