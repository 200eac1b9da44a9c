/*
 * Base for UI controllers. `InitUI` binds the root object's `UIDIC` if it has one, otherwise its
 * `UICompent`, which is initialised on lookup. `Obj` returns whichever root was bound, and
 * `CloseUI` destroys it and clears both references.
 */
using System;
using UnityEngine;
public class GameUIbase
{
    public UIDIC uidic;
    public UICompent uicompent;
    public GameUIbase()
    {

    }

    public GameObject Obj
    {
        get
        {
            if (uidic != null)
                return uidic.gameObject;

            else
                return uicompent.gameObject;
        }
    }

    public virtual void BtnMessage(GameObject obj)
    {

    }
    /// <summary>
    /// 类初始化方法
    /// </summary>
    public virtual void InitUI(GameObject obj)
    {
        // `UICompent` is looked up only when there is no `UIDIC`, so at most one of the two is
        // set.
        uidic = obj.GetComponent<UIDIC>();
        if (uidic == null)
        {
            uicompent = GetUICompent(obj);
        }


    }

    /// <summary>
    /// Returns null when the object has no `UICompent`; otherwise it calls `Init` before returning
    /// the component.
    /// </summary>
    public static UICompent GetUICompent(GameObject obj)
    {
        UICompent result = obj.GetComponent<UICompent>();
        if (result == null)
        {
            return null;
        }
        result.Init();
        return result;
    }

    private void OnClickCollider(GameObject go)
    {
        CloseUI(null);
    }
    /// <summary>
    /// 初始化UI界面上的点击事件
    /// </summary>
    public virtual void InitBtnCallBack()
    {

    }

    /// <summary>
    /// Destroys through `uidic` first, then `uicompent`, and falls back to the passed object when
    /// neither is bound.
    /// </summary>
    public virtual void CloseUI(GameObject obj)
    {
        if (uidic != null)
        {
            UnityEngine.Object.Destroy(Obj);
        }
        else if (uicompent != null)
        {
            GameObject.Destroy(uicompent.gameObject);
        }
        else
        {
            UnityEngine.Object.Destroy(obj);
        }
        uidic = null;
        uicompent = null;
    }
}
