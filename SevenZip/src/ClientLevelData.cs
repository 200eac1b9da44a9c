/*
 * Singleton that loads the player level table as a list in which row i holds level i+1. The
 * getters turn a level into an experience threshold or the experience needed for the next level.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 用户等级数据
/// </summary>
public class ClientLevelData : ClientDataBase {

    private static ClientLevelData instance;
    private string configKey;
    List<ClientLevelCtrl> datas;
    private ClientLevelData() {}
    public static ClientLevelData Instance {
        get {
            if (instance == null) {
                instance = new ClientLevelData();
            }
            return instance;
        }
    }

    public override void Init()
    {
        configKey = "level_md5";
        InitData.Instance.clientDataList.Add(this);
    }

    public override void LoadConfig() {
        TextAsset temp = InitData.Instance.bundle.Load(configKey) as TextAsset;
        if (GameTools.MD5Right(configKey, temp.text) == false) {
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            InitCallBack();
            return;
        }
        datas = JsonUtil.DeserializeObject<List<ClientLevelCtrl>>(temp.text);
    }

    public ClientLevelCtrl GetLevelCtrl(int level) {
        // Levels are 1-based, so level 1 reads row 0. A level outside 1 to datas.Count makes the
        // list indexer throw.
        return datas[level - 1];
    }

    /// <summary>
    /// 获取某个等级的升级经验
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public int GetLevelExp(int level) {
        return datas[level - 1].levelExp;
    }

    /// <summary>
    /// 获取当前等级升级所需经验
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public int GetLevelUpNeedExp(int level) {
        // The top level has no next row, so it reports int.MaxValue as the experience still
        // needed.
        if (level == datas.Count) {
            return int.MaxValue;
        }
        // levelExp is read as a running total: if level 2 holds 100 and level 3 holds 250, level 2
        // needs 150 more.
        return GetLevelExp(level + 1) - GetLevelExp(level);
    }
}

public class ClientLevelCtrl {
    public int levelExp;
    public int friend;
    public int leadership;
    public int sp;
    public int stamina;
    public int speed;
}
