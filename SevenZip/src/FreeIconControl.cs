/*
 * Plays a short animation that flies a copy of an icon from an anchor to its slot and then reveals
 * the slot icon and raises a static event. SetFreeIconNumber must run first. It finds the slot by
 * name, records its local position, clones it under IconPre and shows root. StartMoveIcon then
 * runs the TweenPosition from zero to that position. MoveOver waits half a second, destroys the
 * clone, hides root, shows the slot icon and fires finishFree.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FreeIconControl : MonoBehaviour {


    //限免UI
    public static FreeIconControl instance;


    //成功消除某数量之后的图标 
    public GameObject root;
    /// <summary>
    /// Slot icons, matched by GameObject name in FindIconObject.
    /// </summary>
    public List<GameObject> listIcon;
    public TweenPosition tp;
    //图片1的位置
    public GameObject IconPre;
    //要滑动的目标位置
    Vector3 iconMoveTarget = Vector3.zero;
    //滑动时生成的Icon
    GameObject TempIcon;
    //滑动到位置后生成的Icon
    GameObject FreeIcon;

    public delegate void FinishFree();
    /// <summary>
    /// Static, so handlers stay attached beyond one FreeIconControl instance until removed. It is
    /// raised at the end of DelTempIcon.
    /// </summary>
    public static event FinishFree finishFree;


    void Awake()
    { 
        instance = this;
    }

	void Update () {
	}

    //显示限免UI后刷新Icon数量
    public void SetFreeIconNumber(string iconid)
    {
        if (listIcon.Count == 0)
        {
            Debug.LogError(" listIcon.Count == 0!");
            return;
        }
        FreeIcon = FindIconObject(iconid);

        if (FreeIcon == null)
        {
            return;
        }
        iconMoveTarget = FreeIcon.transform.localPosition;
        // The clone starts at zero local position under IconPre so it appears on the anchor.
        // SetActive(true) shows it even if the slot icon is inactive.
        TempIcon = Instantiate(FreeIcon) as GameObject;
        TempIcon.transform.parent = IconPre.transform;
        TempIcon.transform.localPosition = Vector3.zero;
        TempIcon.transform.localScale = Vector3.one;
        TempIcon.SetActive(true);
        root.SetActive(true);
    }

    public GameObject FindIconObject(string iconid)
    {
        foreach (var item in listIcon)
        {
            // An exact, case-sensitive name match. The first match wins, and null is returned when
            // none matches.
            if (item.name==iconid)
            {
                return item;
            }
        }
        return null;

    }

    //开始滑动
    public void StartMoveIcon()
    {
        // Reset comes before reassigning from and to, so the tween restarts from its beginning on
        // every call.
        tp.Reset();
        tp.to = iconMoveTarget;
        tp.from = Vector3.zero;
        tp.Play(true);
    }
    //滑动结束调用
    public void MoveOver()
    {
        // Needs SetFreeIconNumber to have set TempIcon and FreeIcon first, or FreeIcon.SetActive
        // in the coroutine throws.
        StartCoroutine(DelTempIcon());
    }
    //滑动结束调用          成功消除某数量后  滑动成功展示动画的协同
    IEnumerator DelTempIcon()
    {
        //等待滑动了隐藏临时生成的Icon    显示UI的Icon   并通知服务接口
        yield return new WaitForSeconds(0.5f);
        Destroy(TempIcon);
        root.SetActive(false);
        FreeIcon.SetActive(true);

        // Null when nothing has subscribed.
        if (finishFree != null)
        {
            finishFree();
        }
    }
}
