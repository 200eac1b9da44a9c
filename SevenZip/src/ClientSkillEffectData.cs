/*
 * Loads a table of skill effect entries keyed by string into dic from the asset bundle, after the
 * GameTools.MD5Right check. A rejected text shows the login error dialog, calls InitCallBack and
 * leaves dic unassigned. ClientSkillEffectCtrl holds one entry's values, with fc_duration as a
 * read-only view of fcDuration.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClientSkillEffectData : ClientDataBase
{
    private string configKey;

    private ClientSkillEffectData() { }
    private static ClientSkillEffectData instance;
    public static ClientSkillEffectData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ClientSkillEffectData();
            }
            return instance;
        }
    }

    public Dictionary<string, ClientSkillEffectCtrl> dic;
    public override void LoadConfig()
    {
        TextAsset textAsset = (TextAsset)InitData.Instance.bundle.Load(configKey);
        if (!GameTools.MD5Right(configKey, textAsset.text))
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            InitCallBack();
            return;
        }
        dic = JsonUtil.DeserializeObject<Dictionary<string, ClientSkillEffectCtrl>>(textAsset.text);
    }

    public override void Init()
    {
        configKey = "skill_effect_md5";
        InitData.Instance.clientDataList.Add(this);
    }
}

public class ClientSkillEffectCtrl
{
    public int fcId;
    public int fcSuit;
    public int valueType;
    public float coefficient;
    public float fcValue;
    public string buffId;
    public int isDisperse;
    public int triggerType;
    public int fcDuration;
    public int buffneff;
    public float lvup;

    /// <summary>
    /// Read-only alias for fcDuration under a snake_case name. It has no setter, so only fcDuration
    /// can be assigned.
    /// </summary>
    public int fc_duration
    {
        get
        {
            return fcDuration;
        }
    }
}
