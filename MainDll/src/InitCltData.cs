/*
 * Holds the client start-up sequence and a static registry of per-tick callbacks. The static begin
 * methods forward to the shared instance: begininitclt and begininitgame create the config and
 * game lists and run ClientTest.Instance.Init and GameNewActivity.Instance.Init. The load methods
 * then call LoadConfig or InitGameData on each entry, so each init step must run before its load
 * step. checkUpdate runs every active callback once through Check.
 */
using System.Collections.Generic;
using UnityEngine;
public class InitCltData
{
    public List<ClientBase> clientDataList;

    public List<GameNewBase> gameList;

    InitCltData() { }

    static private InitCltData ins;

    /// <summary>
    /// Every callback ever registered, in registration order; nothing is removed from it.
    /// </summary>
    static List<CommonCallBack> usingCommonMethodList = new List<CommonCallBack>();

    /// <summary>
    /// Callbacks currently active; Check calls a callback only if it is in both lists.
    /// </summary>
    static List<CommonCallBack> unUsingCommonMethodList = new List<CommonCallBack>();

    public void Check()
    {
        CheckMethods();
    }

    public void LaunchThread()
    {

    }



    /// <summary>
    /// Walks the full list in registration order and calls each active callback with a null
    /// argument array; an unregistered callback stays in the first list but is skipped.
    /// </summary>
    private void CheckMethods()
    {
        foreach (CommonCallBack call in usingCommonMethodList)
        {
            if (unUsingCommonMethodList.Contains(call))
            {
                call(null);
            }
        }
    }

    /// <summary>
    /// Adds to both lists without duplicates, so registering twice still runs the callback once per
    /// Check, and registering again after UnRegisterUpdate reactivates it.
    /// </summary>
    public static void RegisterUpdate(CommonCallBack call)
    {
        if (!usingCommonMethodList.Contains(call))
        {
            usingCommonMethodList.Add(call);
        }
        if (!unUsingCommonMethodList.Contains(call))
        {
            unUsingCommonMethodList.Add(call);
        }
    }

    /// <summary>
    /// Removes the callback from the active list only, so Check stops calling it.
    /// </summary>
    public static void UnRegisterUpdate(CommonCallBack call)
    {
        if (unUsingCommonMethodList.Contains(call))
        {
            unUsingCommonMethodList.Remove(call);
        }
    }


    public static InitCltData Ins
    {
        get
        {
            if (ins == null)
            {
                string ctorname = "InitCltData";


                object obj = null;
                if (MonoManager.Ins.methodctorDic.TryGetValue(ctorname, out obj))
                {
                    ins = (InitCltData)obj;
                }
                else
                {
                    ins = new InitCltData();
                    MonoManager.Ins.methodctorDic.Add(ctorname, ins);
                }
            }


            return ins;
        }
    }



    public void initconfig()
    {
        clientDataList = new List<ClientBase>();
        ClientTest.Instance.Init();



    }

    public void initgame()
    {
        gameList = new List<GameNewBase>();
        GameNewActivity.Instance.Init();
    }

    /// <summary>
    /// Runs InitGameData on each entry of gameList in order; needs initgame to have created
    /// gameList.
    /// </summary>
    public void loadgame()
    {
        Debug.Log("Game cnt:" + gameList.Count);

        for (int i = 0; i < gameList.Count; i++)
        {
            GameNewBase ctr = gameList[i];
            ctr.InitGameData();
        }


    }

    public void loadconfig()
    {
        Debug.Log("Client cnt:" + clientDataList.Count);

        for (int i = 0; i < clientDataList.Count; i++)
        {
            ClientBase ctr = clientDataList[i];
            ctr.LoadConfig();
        }
    }






    public static void begininitclt()
    {
        Ins.initconfig();
    }

    public static void beginloadclt()
    {
        Ins.loadconfig();
    }

    public static void begininitgame()
    {
        Ins.initgame();
    }

    public static void beginloadgame()
    {
        Ins.loadgame();
    }

    public static void checkUpdate()
    {
        Ins.Check();
    }
}
