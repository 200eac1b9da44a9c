/*
 * Opens the activity panel: each Pop method loads the activity prefab under the activity
 * container, initializes this singleton and the activity panel controller with it, then opens that
 * controller on the tab held in curType. The singleton instance is cached in MonoManager's
 * methodctorDic under the class name, so a stored instance is reused. InitUI resets curType to
 * defaultOpenType, so a caller wanting another tab must set curType after InitUI and before Open.
 */
using UnityEngine;

public class GameUI_Act_Tot : GameUIbase {
    private static GameUI_Act_Tot ins = null;
    public GameUIType curType;
    public GameUIType defaultOpenType = GameUIType.MainMenu_Activity;
    private GameUI_Act_Tot()
    {
    }

    public static GameUI_Act_Tot Ins
    {

        get
        {
            if (ins == null)
            {


                string methodKey = "GameUI_Act_Tot";
                object obj = null;

                // Checking the dictionary first reuses an instance already registered under this
                // key; calling Add with an existing key would throw.
                if (MonoManager.Ins.methodctorDic.TryGetValue(methodKey, out obj))
                {
                    ins = (GameUI_Act_Tot)obj;
                }
                else
                {
                    ins = new GameUI_Act_Tot();
                    MonoManager.Ins.methodctorDic.Add(methodKey, ins);
                }


            }


            return ins;
        }

    }
    public override void InitUI(GameObject obj)
    {
        base.InitUI(obj);
        curType = defaultOpenType;
     
    }
    public void ResetOpenUIType()
    {
        curType = defaultOpenType;
    }
    public static void PopActUIwithsign()
    {
        Debug.Log(">>>>>>>>>>");
        GameObject obj= GetUIObj("GameUIPrefab/Activity/GameHuoDong", GameUI_Con_Avtivity_TotleUI.Ins.gameObject.transform);
        if (obj == null)
        {
            Debug.Log("is null...");
            return;
        }
        Debug.Log("<<<<<<<<<<<");
        Ins.InitUI(obj);
        // Set after InitUI, because InitUI overwrites curType with defaultOpenType.
        Ins.curType = GameUIType.Game_Activity_Sign;
        GameUI_HuoDong_All.Ins.InitUI(obj);
        Debug.Log("222");
        GameUI_HuoDong_All.Ins.Open(Ins.curType);

    }
    public static void PopActUI(GameObject gopar)
    {
        Debug.Log(">>>>>>>>>>");
        GameObject obj = GetUIObj("GameUIPrefab/Activity/GameHuoDong", GameUI_Con_Avtivity_TotleUI.Ins.gameObject.transform);
        if (obj == null)
        {
            Debug.Log("is null...");
            return;
        }
        Debug.Log("<<<<<<<<<<<");
        Ins.InitUI(obj);
        Debug.Log("111");
        GameUI_HuoDong_All.Ins.InitUI(obj);
        Debug.Log("222");
        // Opens on defaultOpenType, since InitUI has just reset curType.
        GameUI_HuoDong_All.Ins.Open(Ins.curType);

    }
    public static void PopActUIWithType(GameObject gopar, GameUIType ty)
    {
        Debug.Log(">>>>>>>>>>");
        GameObject obj = GetUIObj("GameUIPrefab/Activity/GameHuoDong", GameUI_Con_Avtivity_TotleUI.Ins.gameObject.transform);
        if (obj == null)
        {
            Debug.Log("is null...");
            return;
        }
        Debug.Log("<<<<<<<<<<<");
        Ins.InitUI(obj);
        Debug.Log("111");
        Ins.curType = ty;
        GameUI_HuoDong_All.Ins.InitUI(obj);
        Debug.Log("222");
        GameUI_HuoDong_All.Ins.Open(Ins.curType);

    }
    /// <summary>
    /// Returns null when the load yields null, and each Pop method returns before initializing
    /// anything; otherwise parents the object under root with unit scale, zero local position and
    /// zero world rotation.
    /// </summary>
    public static  GameObject GetUIObj(string name, Transform root)
    {
        GameObject prefab = ResourcesEx.loadobjInres(name);
        if (prefab == null)
        {
            return null;
        }
        prefab.transform.parent = root;
        prefab.transform.localScale = Vector3.one;
        prefab.transform.localPosition = Vector3.zero;
        prefab.transform.eulerAngles = Vector3.zero;
        return prefab;
    }
}
