/*
 * Keeps every broadcast message seen so far in a dictionary keyed by id, so that CheckYell reports
 * only messages it has not seen. InitYell loads the starting set, and CheckYell adds the unseen
 * ones and passes just those to listeners.
 */
using System.Collections.Generic;
using UnityEngine;

public class ServerYell
{
    public delegate void ServerGetNewYellCallBack(List<ServerYellCtrl> ctrl);
    public event ServerGetNewYellCallBack serverGetNewYellCallBack;
    public Dictionary<int,ServerYellCtrl> dic;

    #region singlton

    static ServerYell instance;
    public static ServerYell Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ServerYell();
                instance.Init();
            }
            return ServerYell.instance;
        }
    }

    private ServerYell()
    {
    }
    #endregion

    public void Init()
    {
        dic = new Dictionary<int, ServerYellCtrl>();
    }

    public void InitYell(ServerYellCtrl[] args)
    {
        foreach (var item in args)
        {
            // Add throws on an id already present, whereas CheckYell skips known ids.
            dic.Add(item.id, item);
        }
    }

    public void CheckYell(ServerYellCtrl[] yells)
    {
        // Empty input raises no event, but a non-empty batch of only known ids still raises it
        // with an empty list.
        if (yells.Length == 0)
        {
            return;
        }
        List<ServerYellCtrl> list = new List<ServerYellCtrl>();
        foreach (var item in yells)
        {
            if (dic.ContainsKey(item.id))
            {
                continue;
            }
            else
            {
                dic.Add(item.id, item);
                list.Add(item);
            }
        }
        if (serverGetNewYellCallBack != null)
        {
            serverGetNewYellCallBack(list);
        }
    }
}

public class ServerYellCtrl
{
    public int id;

    public string roleId;

    public string name;

    public string msg;

    public int create_time;
}
