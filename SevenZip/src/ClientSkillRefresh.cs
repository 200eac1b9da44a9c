/*
 * Loads three MD5-checked JSON tables from InitData's bundle and answers skill-pool and
 * refresh-cost lookups. Init must run before LoadConfig, because Init registers the singleton in
 * clientDataList and sets the three keys that LoadConfig reads. GetSkillList chains two tables:
 * the "stage_index_nature" key picks a type key in chooseDic, and that type key picks a list in
 * skillListDic.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClientSkillReset : ClientDataBase
{
    private string configKey;
    private string configKey2;
    private string configKey3;
    
	private static ClientSkillReset instance;

    /// <summary>
    /// Maps "stage_index_nature" keys to type keys of skillListDic.
    /// </summary>
    public Dictionary<string, string> chooseDic;

    public Dictionary<string, List<string>> skillListDic;

    /// <summary>
    /// Keyed by "stage_position", as built in GetCost.
    /// </summary>
    public Dictionary<string, ClientResetSkillCostCtrl> costDic;

    private ClientSkillReset()
	{

	}

    public static ClientSkillReset Instance
    {
        get {
            if (instance == null) {
                instance = new ClientSkillReset();
            }
            return instance;
        }
    }

    public override void LoadConfig()
    {
        
        TextAsset configAsset1 = (TextAsset)InitData.Instance.bundle.Load(configKey);
        // If a table fails GameTools.MD5Right, a confirm dialog is shown, InitCallBack runs and
        // loading stops there, so the tables after the failing one are not assigned in this call.
        if (!GameTools.MD5Right(configKey, configAsset1.text))
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            InitCallBack();
            return;
        }

        chooseDic = JsonUtil.DeserializeObject<Dictionary<string, string>>(configAsset1.text);
        // When the bundle holds art_lib_frontend_md5, that asset replaces the art_lib_md5 key set
        // by Init for the skill-list table. configKey2 keeps the new value after this call.
        if (InitData.Instance.bundle.Contains("art_lib_frontend_md5"))
        {
            configKey2 = "art_lib_frontend_md5";
        }
        TextAsset configAsset2 = (TextAsset)InitData.Instance.bundle.Load(configKey2);
        if (!GameTools.MD5Right(configKey2, configAsset2.text))
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            InitCallBack();
            return;
        }

        skillListDic = JsonUtil.DeserializeObject<Dictionary<string, List<string>>>(configAsset2.text);

        TextAsset configAsset3 = (TextAsset)InitData.Instance.bundle.Load(configKey3);
        if (!GameTools.MD5Right(configKey3, configAsset3.text))
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            InitCallBack();
            return;
        }

        costDic = JsonUtil.DeserializeObject<Dictionary<string, ClientResetSkillCostCtrl>>(configAsset3.text);

    }

    public override void Init()
    {
		InitData.Instance.clientDataList.Add(this);
        configKey = "art_lib_choise_md5";
        configKey2 = "art_lib_md5";
        configKey3 = "art_refresh_cost_md5";
    }

    public List<string> GetSkillList(int stage, int index, int nature)
    {
        // For example, stage 2, index 1, nature 3 gives "2_1_3". Null comes back if either the
        // chooseDic lookup or the skillListDic lookup misses.
        string key = stage.ToString() + "_" + index.ToString() + "_" + nature.ToString();
        if (!chooseDic.ContainsKey(key))
        {
            return null;
        }
        string tempTypeKey = chooseDic[key];
        if (skillListDic.ContainsKey(tempTypeKey))
        {
            return skillListDic[tempTypeKey];
        }
        else
        {
            return null;
        }
    }

    //get the refresh cost by stage and position
    public ClientResetSkillCostCtrl GetCost(int stage, int position)
    {
        // For example, stage 3, position 2 gives "3_2".
        string key = stage.ToString() + "_" + position.ToString();

        if (costDic.ContainsKey(key))
        {
            return costDic[key];

        }

        return null;
    }
}


//refresh price
public class ClientResetSkillCostCtrl
{
    public int baseRefreshGold;
    public int costGems;
    public int costRecoverItem;
    public int refreshGoldOns;
}
