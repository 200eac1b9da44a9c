/*
 * Keeps the player's crystal stock and equipment crystal slots, and sends compose requests through
 * ServerHelper. datas and dic hold the same ServerCrystalCtrl objects, one as a list and one keyed
 * by jewelId, so a count changed through dic also shows in datas. AddCrystal keeps the two in step
 * when a new id appears. ComposeCrystalHandler settles a compose reply by spending blessing items
 * and crystals, setting gem and gold, and raising the event.
 */
using UnityEngine;
using System.Collections.Generic;

public class ServerCrystal
{
	private static ServerCrystal instance;
	
	public List<ServerCrystalCtrl> datas;

    public Dictionary<string, ServerCrystalCtrl> dic;

    public Dictionary<string, List<ServerEquipmentCrystalInfo>> equipmentCrystalInfo;

    public event ServerComposeCrystalOKCallBack serverComposeCrystalOKCallBack;

    private ServerCrystal() { }

	public static ServerCrystal Instance
	{
		get{ 
			if (instance == null) {
				instance = new ServerCrystal();
			}
			return instance;
		}
	}

    public void InitData(List<ServerCrystalCtrl> crystals, Dictionary<string, Dictionary<string, string>> _equipmentCrystalInfo)
    {
        // Duplicate jewelIds in crystals make Dictionary.Add throw. The list passed in becomes
        // datas itself.
        dic = new Dictionary<string, ServerCrystalCtrl>();
        datas = crystals;
        for (int i = 0; i < datas.Count; i++)
        {
            dic.Add(datas[i].jewelId, datas[i]);
        }

        equipmentCrystalInfo = new Dictionary<string, List<ServerEquipmentCrystalInfo>>();
        // Each equipment key maps slot index text to a crystal id, and the index text is parsed
        // with int.Parse, so non-numeric keys throw. For example, slot keys 0 and 2 with ids c5
        // and c7 become two entries with index 0 and 2.
        foreach (string key in _equipmentCrystalInfo.Keys)
        {
            Dictionary<string, string> crystalIds = _equipmentCrystalInfo[key];
            equipmentCrystalInfo[key] = new List<ServerEquipmentCrystalInfo>();
            foreach (string indexKey in crystalIds.Keys)
            {
                ServerEquipmentCrystalInfo tCtrl = new ServerEquipmentCrystalInfo();
                tCtrl.index = int.Parse(indexKey);
                tCtrl.id = crystalIds[indexKey];
                equipmentCrystalInfo[key].Add(tCtrl);
            }
        }
    }

    /// <summary>
    /// 合成水晶
    /// </summary>
    /// <param name="id"></param>
    /// <param name="blessCount"></param>
    /// <param name="retain"></param>
    public void ComposeCrystal(string id,int blessCount,int retain)
    {
        ServerHelper.Instance.ComposeCrystal(id, blessCount, retain, ComposeCrystalHandler);
    }

    private void ComposeCrystalHandler(Response res)
    {
        // Error replies return without touching state or raising the event.
        if (res.errorMsg != GameErrorType.NO_ERROR)
        {
            return;
        }
        ComposeCrystalFeedBack ctrl = JsonUtil.DeserializeObject<ComposeCrystalFeedBack>(res.value);
        string id = res.args[0].ToString();
        int blessCount = int.Parse(res.args[1].ToString());
        int retain = int.Parse(res.args[2].ToString());
        // Blessing items are spent whether the compose succeeds or not.
        ServerItem.Instance.RemoveItemCount(ClientBaseConfig.Instance.data.zhufushi, blessCount);
        // Success adds one target crystal and spends the recipe count of the source, e.g. 5 held
        // with a recipe of 3 leaves 2. A failure spends the source only when retain is 0.
        if (ctrl.success)
        {
            string tId = ClientCrystal.Instance.GetSynthesisCtrl(id).targetId;
            AddCrystal(tId, 1);
            RemoveCrystal(id, ClientCrystal.Instance.GetSynthesisCtrl(id).count);
        }
        else if (retain == 0)
        {
            RemoveCrystal(id, ClientCrystal.Instance.GetSynthesisCtrl(id).count);
        }
        // Gem and gold are overwritten with the server's totals, not adjusted.
        ServerPlayer.Instance.data.gem = ctrl.gem;
        ServerPlayer.Instance.data.gold = ctrl.gold;

        if (serverComposeCrystalOKCallBack != null)
        {
            serverComposeCrystalOKCallBack(ctrl.success, id, blessCount, retain);
        }
    }

    public void AddCrystal(string id,int count)
    {
        if (dic.ContainsKey(id))
        {
            dic[id].count += count;
        }
        else
        {
            ServerCrystalCtrl item = new ServerCrystalCtrl();
            item.jewelId = id;
            item.count = count;
            dic.Add(item.jewelId, item);
            datas.Add(item);
        }
    }

    /// <summary>
    /// Unknown ids are ignored, and an entry stays in both collections even when its count reaches
    /// zero.
    /// </summary>
    public void RemoveCrystal(string id,int count)
    {
        if (dic.ContainsKey(id))
        {
            dic[id].count -= count;
        }
    }

    public delegate void ServerComposeCrystalOKCallBack(bool success, string id, int blessCount, int retain);
}
