/*
 * Singleton that loads two tables: per-level drop ids, and the level at which each feature opens.
 * LoadConfig checks both with GameTools.MD5Right. It then keys the feature rows by GameUIType name
 * and groups them again by open level, filling the two dictionaries that Init creates, so Init
 * must run first. Lookups by level give the drop id or the features opening at that level, and
 * lookups by feature type give its open level and icon name.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClientLevelUpData : ClientDataBase {
    private string configKey;
    private string configKey1;
    private static ClientLevelUpData instance;
    /// <summary>
    /// Scratch list reused as the out target while grouping features by level in LoadConfig.
    /// </summary>
    List<LevelOpenFunCtrl> tempList;
    Dictionary<string, string> datas;//带有掉落id
    //每个功能开放需要的等级，这样就反向一下，把开放的功能作为key
    public Dictionary<string, LevelOpenFunCtrl> levelUpTypeGetOpenLevelDatas;
    //因为这是等级是连续跳跃的，所以使用的是int，keu是等级，value是该等级开启功能类相应的数据
    public Dictionary<int, List<LevelOpenFunCtrl>> levelUpLevelGetFunDatas;

    private ClientLevelUpData() { }
    public static ClientLevelUpData Instance {
        get {
            if (instance == null) {
                instance = new ClientLevelUpData();
            }
            return instance;
        }
    }


    /// <summary>
    /// 加载文件数据
    /// </summary>
    public override void LoadConfig() {
        TextAsset temp = InitData.Instance.bundle.Load(configKey) as TextAsset;
        if (GameTools.MD5Right(configKey, temp.text) == false) {
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            InitCallBack();
            return;
        }
        // Maps a level, written as a string, to the drop id granted on reaching it.
        datas = JsonUtil.DeserializeObject<Dictionary<string, string>>(temp.text);
        temp = InitData.Instance.bundle.Load(configKey1) as TextAsset;
        if (GameTools.MD5Right(configKey1, temp.text) == false) {
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            InitCallBack();
            return;
        }
        var functions = JsonUtil.DeserializeObject<Dictionary<string, LevelOpenFunCtrl>>(temp.text);
        Debug.Log("------------Summon---------------" + temp.text);

        foreach (KeyValuePair<string, LevelOpenFunCtrl> item in functions) {
            LevelOpenFunCtrl funData = item.Value;
            int funType = funData.functionType;
            // The enum name becomes the key; an integer with no named member turns into its digits
            // instead.
            string funTypeEnumValue = ((GameUIType)funType).ToString();
            // Only the first row seen for a feature type is kept, and later rows for the same type
            // are ignored.
            if (!levelUpTypeGetOpenLevelDatas.ContainsKey(funTypeEnumValue)) {
                //为每个功能数据设置图片名称
                funData.functionIcon = "ic_" + funTypeEnumValue;
                levelUpTypeGetOpenLevelDatas.Add(funTypeEnumValue, funData);
            }
        }

        foreach (KeyValuePair<string, LevelOpenFunCtrl> item in levelUpTypeGetOpenLevelDatas) {
            LevelOpenFunCtrl levelFunData = item.Value;
            int funLevel = levelFunData.openLevel;
            // Groups the kept features by openLevel, creating a list the first time a level is
            // seen. For example, two features opening at level 10 share one list under key 10.
            if (levelUpLevelGetFunDatas.TryGetValue(funLevel, out tempList)) {
                tempList.Add(levelFunData);
            } else {
                tempList = new List<LevelOpenFunCtrl>();
                tempList.Add(levelFunData);
                levelUpLevelGetFunDatas.Add(funLevel, tempList);
            }
        }
    }

    public override void Init() {
        InitData.Instance.clientDataList.Add(this);
        configKey = "levelup_md5";
        configKey1 = "open_function_md5";
        levelUpTypeGetOpenLevelDatas = new Dictionary<string, LevelOpenFunCtrl>();
        // Both lookup dictionaries are created here, not in LoadConfig, which only adds to them.
        levelUpLevelGetFunDatas = new Dictionary<int, List<LevelOpenFunCtrl>>();
    }

    /// <summary>
    /// 得到指定等级的掉落包Id
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public string GetLevelUpDropId(int level) {
        // Only levels in the drop table may be passed here; any other level makes the indexer
        // throw. GetAllLevels lists the valid ones.
        return datas[level.ToString()];
    }

    /// <summary>
    /// 得到所有有掉落包的等级
    /// </summary>
    /// <returns></returns>
    public List<int> GetAllLevels() {
        List<int> updataLevels = new List<int>();
        foreach (var item in this.datas.Keys) {
            // Every key must be an integer string, or int.Parse throws.
            int level = int.Parse(item);
            updataLevels.Add(level);
        }
        return updataLevels;
    }

    /// <summary>
    /// 得到可获得临界值的功能 返回每个功能的类型值，需要等级，Title
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public List<LevelOpenFunCtrl> GetLevelUpOpenFun(int level) {
        if (levelUpLevelGetFunDatas.ContainsKey(level)) {
            return levelUpLevelGetFunDatas[level];
        }
        else {
            return null;
        }
    }

    public int GetOpenLevel(GameUIType type) {
        if (this.levelUpTypeGetOpenLevelDatas != null) {
            var key = type.ToString();
            if (this.levelUpTypeGetOpenLevelDatas.ContainsKey(key)) {
                return this.levelUpTypeGetOpenLevelDatas[key].openLevel;
            }
        }
        // A feature with no row, or a call made before Init, is treated as open from level 1.
        return 1;
    }

    public string GetFunIcon(GameUIType type) {
        if (this.levelUpTypeGetOpenLevelDatas != null) {
            if (this.levelUpTypeGetOpenLevelDatas.ContainsKey(type.ToString())) {
                return this.levelUpTypeGetOpenLevelDatas[type.ToString()].functionIcon;

            }
            else {
                return null;
            }
        } 
        else  {
            return null;
        }

    }
}

public class LevelOpenFunCtrl {
    public string functionIcon;
    public string functionName;
    public int functionType;
    public int openLevel;
}
