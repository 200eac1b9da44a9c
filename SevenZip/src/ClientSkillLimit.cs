/*
 * Loads a table of integer arrays keyed by stage from the asset bundle and answers skill quality
 * lookups by stage and index. Init registers the singleton and sets the key, and LoadConfig
 * deserializes only after GameTools.MD5Right accepts the text.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClientSkillLimit : ClientDataBase
{
    private string configKey;

    private ClientSkillLimit() { }
    private static ClientSkillLimit instance;
    public static ClientSkillLimit Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ClientSkillLimit();
            }
            return instance;
        }
    }

    public override void Init()
    {
        InitData.Instance.clientDataList.Add(this);
        configKey = "art_quality_adv_md5";
    }

    public override void LoadConfig()
    {
        TextAsset textAsset = (TextAsset)InitData.Instance.bundle.Load(configKey);
        if (!GameTools.MD5Right(configKey, textAsset.text))
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            InitCallBack();
            InitCallBack();
            return;
        }
        datas = JsonUtil.DeserializeObject<Dictionary<string, int[]>>(textAsset.text);
    }

    private Dictionary<string, int[]> datas;

    /// <summary>
    /// Index 2 always yields 5 without reading the table. Any other index reads datas under the
    /// stage as a decimal string key, e.g. stage 3 and index 0 read datas["3"][0], which throws if
    /// the key or index is missing.
    /// </summary>
    public int GetSkillQuality(int stage, int index)
    {
        if (index == 2)
        {
            return 5;
        }
        return datas[stage.ToString()][index];
    }
}
