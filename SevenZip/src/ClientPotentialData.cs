/*
 * Loads the potential unlock table as an integer array with one entry per level. Init sets the key
 * and registers the singleton. LoadConfig checks the asset with GameTools.MD5Right before
 * deserializing it.
 */
using UnityEngine;

public class ClientPotentialData : ClientDataBase
{
    static ClientPotentialData instance;
    string configKey;
    /// <summary>
    /// 潜力等级开启配置数据
    /// </summary>
    public int[] datas;

    public static ClientPotentialData Instance
    {
        get
        {
            return instance = instance ?? new ClientPotentialData();
        }
    }

    public override void Init()
    {
        configKey = "potential_md5";
        InitData.Instance.clientDataList.Add(this);
    }

    public override void LoadConfig()
    {
        TextAsset asset = (TextAsset)InitData.Instance.bundle.Load(configKey);
        if (!GameTools.MD5Right(configKey, asset.text))
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            this.InitCallBack();
            return;
        }

        datas = JsonUtil.DeserializeObject<int[]>(asset.text);
    }


    /// <summary>
    /// 获取潜力点的数量
    /// </summary>
    public int GetPotentialData(int level)
    {
        // Levels are 1-based: level 1 reads index 0 and level 5 reads index 4. Level 0, or a level
        // past the array's end, throws.
        return datas[level - 1];
    }
}
