/*
 * Singleton that loads one list of integers, each being the bead reduction for a crit, and returns
 * the value at a given crit index.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 探险暴击数据文件
/// </summary>
public class ClientExploreCritData : ClientDataBase {

    private string configKey;
    private static ClientExploreCritData instance;
    public List<int> dic;//直接为每个暴击减少的珠子数配置表
    private ClientExploreCritData() { }
    public static ClientExploreCritData Instance {
        get {
            if (instance == null) {
                instance = new ClientExploreCritData();
            }
            return instance;
        }
    }

    public override void Init() {
        InitData.Instance.clientDataList.Add(this);
        configKey = "explore_critical_md5";
    }

    public override void LoadConfig() {
        TextAsset temp = InitData.Instance.bundle.Load(configKey) as TextAsset;
        if (GameTools.MD5Right(configKey, temp.text) == false) {
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            InitCallBack();
            return;
        }
        // A list position is the crit index that GetExploreCritGemsCount receives.
        dic = JsonUtil.DeserializeObject<List<int>>(temp.text);
    }

    public int GetExploreCritGemsCount(int index) {
        // With the list [3, 5, 8], index 1 returns 5, while index 3 or -1 falls outside the list
        // and returns -1.
        if (index < dic.Count&&index>=0) {
            return dic[index];
        }
        return -1;
    }
    
    
}
