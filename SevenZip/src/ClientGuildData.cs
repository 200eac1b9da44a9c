/*
 * Singleton that loads the guild level table, keyed by the level written as a string, and answers
 * member cap, experience and upgrade cost per level. Init must set the key and register the
 * instance before LoadConfig runs. Each getter returns -1 when the level has no row.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 军团等级数据
/// </summary>
public class ClientGuildData : ClientDataBase {

    string configKey;
    public Dictionary<string, ClientGuildDataCtrl> dic;
    private static ClientGuildData instance;

    private ClientGuildData() { }
    public static ClientGuildData Instance {
        get {
            if (instance == null) {
                instance = new ClientGuildData();
            }
            return instance;
        }
    }

    public override void LoadConfig() {
        TextAsset temp = InitData.Instance.bundle.Load(configKey) as TextAsset;
        if (temp != null && GameTools.MD5Right(configKey, temp.text) == false) {
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            InitCallBack();
            return;
        }
        // Keys are decimal level strings, matching the level.ToString() lookups used by the
        // getters.
        dic = JsonUtil.DeserializeObject<Dictionary<string, ClientGuildDataCtrl>>(temp.text);
    }

    public override void Init() {
        configKey = "guild_level_md5";
        InitData.Instance.clientDataList.Add(this);
    }

    /// <summary>
    /// 获取军团的成员上限
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public int GetMaxNumber(int level) {
        // Level 3 is looked up under the key "3"; a level absent from the table, such as one above
        // the highest row, returns -1.
        if (dic.ContainsKey(level.ToString())) {
            return dic[level.ToString()].maxNum;
        }
        else {
            return -1;
        }
    }

    /// <summary>
    /// 获得某等级军团的最大的军团经验
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public int GetMaxLevelExp(int level) {
        if (dic.ContainsKey(level.ToString())) {
            return dic[level.ToString()].exp;
        }
        else {
            return -1;
        }
    }

    /// <summary>
    /// 升级到下一级所需的宝石数量
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public int GetLevelUpGold(int level) {
        // The returned value is the row's gold field, read for the level the guild is upgrading
        // from.
        if (dic.ContainsKey(level.ToString())) {
            return dic[level.ToString()].gold;
        } else {
            return -1;
        }
    }
}

public class ClientGuildDataCtrl {
    public int maxNum;
    public int exp;
    public int gold;
}
