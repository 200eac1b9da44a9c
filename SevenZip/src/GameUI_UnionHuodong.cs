/*
 * Runs the strip of guild activity tabs. Open moves each obj_Totle entry under uiRoot, spaces them
 * along x, hides the fifth, selects the one whose button type matches openType and opens that
 * activity's panel. OnClickIcon does the same for a tapped icon unless it is already chosen. Close
 * returns to the guild view and destroys the strip; other panels reach it through Ins.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUI_UnionHuodong : MonoBehaviour 
{
    public static GameUI_UnionHuodong Ins;


    public bool IsOpen;
    public GameObject Root;

    public UIPanel panelRoot;
    public Transform uiRoot;

    public List<GameObject> obj_Totle;
    int curChooseIndex = 0;
    /// <summary>
    /// Filled by Open from obj_Totle in the same order; tab positions come from indexes in this
    /// list.
    /// </summary>
    private List<GameObject> obj_Active = new List<GameObject>();

    /// <summary>
    /// Tab i sits at x = 105 * i, e.g. tab 3 at 315.
    /// </summary>
    private Vector3 cellWidth = new Vector3(105, 0, 0);

    public UICenterOnChild centerChild;

    public GameUI_Ctrl_HuoDong curChooseObj;

    void Awake()
    {
        Ins = this;
    }

    void OnDestroy()
    {

    }

    public void Open(GameUIType openType)
    {
        for (int i = obj_Totle.Count,ni = 0; ni < i; ni++)
        {
            obj_Active.Add(obj_Totle[ni]);
            obj_Totle[ni].transform.parent = uiRoot;
        }

        int selectIndex = 0;
        for (int i = 0; i < obj_Active.Count; i++)
        {
            obj_Active[i].transform.localPosition = cellWidth * i;
            obj_Active[i].SetActive(true);
            // If no tab matches openType, selectIndex stays 0; if several match, the last one
            // wins.
            if (obj_Active[i].GetComponent<GameUI_Ctrl_ButtonUIType>().uiType.Equals(openType))
            {
                selectIndex = i;
            }
        }
        // All tabs were activated in the loop, then the fifth is hidden; at least five entries are
        // required.
        obj_Active[4].SetActive(false);
        // curChooseObj must already be set, because ChooseOpen reads its name with no null check.
        ChooseOpen(obj_Active[selectIndex]);
        OpenUiUseType(openType);
    }

    public void Close()
    {
        GameUI_Con_MyGuildActivity.Ins.OpenGuild();
        Destroy(gameObject);
    }

    public void OnClickIcon(GameObject ob)
    {
        // Tabs are matched by GameObject name; tapping the current tab does nothing.
        if (curChooseObj != null && curChooseObj.name.Equals(ob.name))
        {
            return;
        }
        ChooseOpen(ob);
        GameUI_Ctrl_ButtonUIType ss = ob.GetComponent<GameUI_Ctrl_ButtonUIType>();
        OpenUiUseType(ss.uiType);
    }

    private void OpenUiUseType(GameUIType uiType)
    {
        switch (uiType)
        {
            case GameUIType.Game_Union_Bless:
                // Each activity closes every main UI before opening its own panel; Battle only
                // closes them and logs.
                GameUI_MainManager.CloseAllUI();
                GameUI_Con_UnionBless.Ins.InstanceUIObj();
                break;
            case GameUIType.Game_Union_Contribute:
                GameUI_MainManager.CloseAllUI();
                GameUI_Con_UnionContribute.Ins.InstanceUIObj();
                break;
            case GameUIType.Game_Union_Shop:
                GameUI_MainManager.CloseAllUI();
                GameUI_Con_UnionShop.Ins.InstanceUIObj();
                break;
            case GameUIType.Game_Union_Boss:
                GameUI_MainManager.CloseAllUI();
                GameUI_Con_UnionBoss.Ins.InstanceUIObj();
                break;
            case GameUIType.Game_Union_Battle:
                GameUI_MainManager.CloseAllUI();
                Debug.Log("暂无");
                break;
            default:
                break;
        }
    }

    private void OnDragFinish()
    {
        // Snaps the strip so a child is centred after a drag ends.
        centerChild.Recenter();
    }

    private void ChooseOpenFinish()
    {
        curChooseObj.OnChoose();
    }

    private void GoNext()
    {
    }

    private void GoPre()
    {
    }

    /// <summary>
    /// 选择打开指定界面并居中
    /// </summary>
    private void ChooseOpen(GameObject ob)
    {
        // The same tab just gets OnChoose again. Otherwise the old tab gets OnUnChoose before
        // curChooseObj is switched and the new one is chosen.
        if (curChooseObj.name.Equals(ob.name))
        {
            curChooseObj.OnChoose();
            return;
        }
        curChooseObj.OnUnChoose();
        curChooseObj = ob.GetComponent<GameUI_Ctrl_HuoDong>();
        ChooseOpenFinish();
    }
}
