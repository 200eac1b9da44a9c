/*
 * Loads three quest tables from the asset bundle: main quests, daily quests grouped by type, and
 * daily quest drops keyed by drop id. Init registers the singleton and sets the three keys.
 * LoadConfig reads the tables in that order, checking each text with GameTools.MD5Right before
 * deserializing it. A rejected table shows the login error dialog, calls InitCallBack and stops,
 * so the tables after it are not loaded. Main quests are private and reached only through
 * GetQuestById.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClientQuestData : ClientDataBase
{
    private string configKey_Quest;
    private string configKey_DailyQuest;
    private string configKey_DailyQuestDrop;

    private ClientQuestData() { }

    private static ClientQuestData instance;
    public static ClientQuestData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ClientQuestData();
            }
            return instance;
        }
    }

    private Dictionary<string, ClientQuestCtrl> datas_Quest;
    /// <summary>
    /// Key是Type
    /// </summary>
    public Dictionary<string, Dictionary<string, ClientDailyQuestCtrl>> datas_DailyQuest;
    /// <summary>
    /// Key是DropId
    /// </summary>
    public Dictionary<string, ClientDailyQuestDropCtrl> datas_DailyQuestDrop;

    public override void LoadConfig()
    {
        TextAsset textAsset = (TextAsset)InitData.Instance.bundle.Load(configKey_Quest);
        // A failure here leaves all three tables unloaded.
        if (!GameTools.MD5Right(configKey_Quest, textAsset.text))
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            InitCallBack();
            return;
        }
        datas_Quest = JsonUtil.DeserializeObject<Dictionary<string, ClientQuestCtrl>>(textAsset.text);

        textAsset = (TextAsset)InitData.Instance.bundle.Load(configKey_DailyQuest);

        // Writes the whole daily quest text to the Unity log before it is checked.
        Debug.Log("configKey_DailyQuest" + textAsset.text);
        if (!GameTools.MD5Right(configKey_DailyQuest, textAsset.text))
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            InitCallBack();
            return;
        }
        datas_DailyQuest = JsonUtil.DeserializeObject<Dictionary<string, Dictionary<string, ClientDailyQuestCtrl>>>(textAsset.text);

        textAsset = (TextAsset)InitData.Instance.bundle.Load(configKey_DailyQuestDrop);
        // A failure here leaves only datas_DailyQuestDrop unassigned, since the other two are
        // already set.
        if (!GameTools.MD5Right(configKey_DailyQuestDrop, textAsset.text))
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            InitCallBack();
            return;
        }
        datas_DailyQuestDrop = JsonUtil.DeserializeObject<Dictionary<string, ClientDailyQuestDropCtrl>>(textAsset.text);
    }

    public override void Init()
    {
        InitData.Instance.clientDataList.Add(this);
        configKey_Quest = "quest_md5";
        configKey_DailyQuest = "daily_task_config_md5";
        configKey_DailyQuestDrop = "daily_task_drop_config_md5";
    }

    /// <summary>
    /// Returns null for an unknown id instead of throwing. If the quest table never loaded,
    /// datas_Quest is null and ContainsKey throws.
    /// </summary>
    public ClientQuestCtrl GetQuestById(string id)
    {
        if (datas_Quest.ContainsKey(id))
        {
            return datas_Quest[id];
        }
        return null;
    }

    
}
public class ClientQuestCtrl
{
    public string name;
    public int level;
    public int repeatCount;
    public int getType;
    public int mainType;
    public string triggerIcon;
    public string talkId;
    public string nextId;
    public string getValue;
    public int type;
    public int isOpen;
    public string desc;
    public string[] finishValue;
    public int finishType;
    public string beginTime;
    public string endTime;
    public int isFirst;
    public string image;
    public string dropId;
}

//日常任务
public class ClientDailyQuestCtrl
{
    public int count;
    public string flag;
    public string icon;
    public string intro;
    public string name;
    public int point;
}

//日常任务掉落
public class ClientDailyQuestDropCtrl
{
    public string dropId;
    public int point;
}
