/*
 * Holds four jewel tables read from JSON text assets in InitData's bundle: crystal entries by id,
 * blessing entries keyed by level, synthesis recipes by id and an int table keyed by index. Init
 * records the four asset keys and registers the instance in InitData.Instance.clientDataList.
 * LoadConfig must come after Init, since it loads each key in turn, and the getters read the
 * dictionaries it fills. Unlike the other holders, no MD5 check is made on these texts.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClientCrystal : ClientDataBase {
    private string configKey;
    private string configKey2;
    private string configKey3;
    private string configKey4;
    private static ClientCrystal instance;
    private Dictionary<string, ClientCrystalCtrl> datas;
    private Dictionary<string, BlessStoneCtrl> BlessDatas;
    private Dictionary<string, SynthesisCtrl> synthesis;
    private Dictionary<string, int> dakongDatas;

    private ClientCrystal() {

    }

    public static ClientCrystal Instance {
        get {
            if (instance == null) {
                instance = new ClientCrystal();
            }
            return instance;
        }
    }

    public ClientCrystalCtrl GetCrystalCtrl(string id) {
        if (datas.ContainsKey(id)) {
            return datas[id];
        }
        return null;
    }
    public BlessStoneCtrl GetBless(int level) {
        // The level becomes its decimal string key, so level 3 looks up "3"; a level with no entry
        // gives null.
        if (BlessDatas.ContainsKey(level.ToString()))
        {
            return BlessDatas[level.ToString()];
        }
        return null;
        
    }
    public SynthesisCtrl GetSynthesisCtrl(string id) {
        // Indexes directly, so an id missing from the table throws KeyNotFoundException instead of
        // returning null.
        return synthesis[id];
    }

    public int GetdakongCount(string index) {
        // An index with no entry counts as 0.
        if (dakongDatas.ContainsKey(index.ToString())) {
            return dakongDatas[index.ToString()];
        }
        return 0;
    }

    public override void Init() {
        configKey = "jewel_md5";
        configKey2 = "jewel_bless_md5";
        configKey3 = "jewel_synthesis_md5";
        configKey4 = "jewel_open_idx_md5";
        InitData.Instance.clientDataList.Add(this);
    }

    public override void LoadConfig() {
        // Until this runs every dictionary is null, so calling a getter first throws
        // NullReferenceException.
        var data = (TextAsset)InitData.Instance.bundle.Load(configKey);
        datas = JsonUtil.DeserializeObject<Dictionary<string, ClientCrystalCtrl>>(data.text);
        
        data = (TextAsset)InitData.Instance.bundle.Load(configKey2);
        BlessDatas = JsonUtil.DeserializeObject<Dictionary<string, BlessStoneCtrl>>(data.text);

        data = (TextAsset)InitData.Instance.bundle.Load(configKey3);
        synthesis = JsonUtil.DeserializeObject<Dictionary<string, SynthesisCtrl>>(data.text);

        data = (TextAsset)InitData.Instance.bundle.Load(configKey4);
        dakongDatas = JsonUtil.DeserializeObject<Dictionary<string, int>>(data.text);
    }
}

public class ClientCrystalCtrl {
    public string icon;//图标名称
    public int level;//等级
    public int mountGem;//镶嵌材料
    public string name;//名称
    public int removeGem;//拆卸材料
    public int type;//原石类型
    public int value;//进度条数量

    public ClientCrystalCtrl() {

    }
}

public class SynthesisCtrl {
    public int count;
    public int gold;
    public int rate;
    public int reserveGem;
    public string targetId;
    public SynthesisCtrl() {

    }
}
public class BlessStoneCtrl
{
    public int blessRate;
    public int maxCount;
    public BlessStoneCtrl() { }
}
