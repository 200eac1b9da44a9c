/*
 * Keeps one shared controller that holds the open UI screens so they can be closed together.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameUI_NewMainController
{
    #region 单例
    static GameUI_NewMainController ins;

    GameUI_NewMainController()
    {
    }

    /// <summary>
    /// The instance lives in MonoManager.Ins.methodctorDic under the class name. An existing entry
    /// is reused; otherwise a new instance is created and registered there.
    /// </summary>
    public static GameUI_NewMainController Ins
    {
        get
        {
            if (ins == null)
            {
                string className = "GameUI_NewMainController";

                object obj = null;
                if (MonoManager.Ins.methodctorDic.TryGetValue(className, out obj))
                {
                    ins = (GameUI_NewMainController)obj;
                }
                else
                {
                    ins = new GameUI_NewMainController();

                    MonoManager.Ins.methodctorDic.Add(className, ins);
                }
            }
            return ins;
        }
    }
    #endregion
    public List<GameUIbase> uiList = new List<GameUIbase>();
    /// <summary>
    /// Closes each non-null entry through CloseUI with its own Obj, then empties the list. A null
    /// list is replaced with an empty one and nothing is closed.
    /// </summary>
    public void CloseAllUI()
    {
        if (uiList == null)
        {
            uiList = new List<GameUIbase>();
            return;
        }
        int uiCount = uiList.Count;
        for (int i = 0; i < uiCount; i++)
        {
            if (uiList[i] != null)
            {
                uiList[i].CloseUI(uiList[i].Obj);
            }
        }
        uiList.Clear();
    }
}
