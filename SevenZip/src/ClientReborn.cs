/*
 * Decides whether a character may be reborn, using a list of rule entries. Unlike the bundle-based
 * tables, LoadConfig takes the JSON text from ClientData.Instance.configData by key.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClientReborn : ClientDataBase
{
    private string configKey;

    private ClientReborn() { }
    private static ClientReborn instance;
    public static ClientReborn Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ClientReborn();
            }
            return instance;
        }
    }

    public override void LoadConfig()
    {
        string content = ClientData.Instance.configData[configKey];
        datas = JsonUtil.DeserializeObject<List<ClientRebornCtrl>>(content);
    }

    public override void Init()
    {
        InitData.Instance.clientDataList.Add(this);
        configKey = "reborn_md5";
    }

    /// <summary>
    /// Returns true if any entry has a level threshold at or below level and a reborn limit above
    /// rebornCount; an empty list gives false. With entries {level 50, max 1} and {level 80, max
    /// 2}, level 60 with count 1 fails both. Level 85 with count 1 passes the second.
    /// </summary>
    public bool canReborn(int level, int rebornCount)
    {
        foreach (var ctrls in datas)
        {
            if (level >= ctrls.level && rebornCount < ctrls.reborn_maxcount)
            {
                return true;
            }
        }
        return false;
    }

    private List<ClientRebornCtrl> datas;
}

public class ClientRebornCtrl
{
    public ClientRebornStarCtrl[] star;
    public int level;
    public int star_max;
    public int reborn_maxcount;
}

public class ClientRebornStarCtrl
{
    public int probability;
    public int star;
}
