/*
 * Lists the merit rewards the player can exchange. On Awake it subscribes to the exchange result
 * event and starts a coroutine. The coroutine creates one named row per reward of the player's
 * level group, plus preview rows for the next group. When an exchange succeeds, the matching row
 * is found by its name, refreshed, and the merit count is redrawn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameUI_GameGodExchangMerit : GameUI {

    public static GameUI_GameGodExchangMerit Ins;

    public GameObject prefab_MeritChild;
    public UIGrid grid;
    public UILabel label_MeritCount;
    public GameObject Root;

    int merit;
    /// <summary>
    /// Group the rows were last built for. It starts at 0, so the first build runs whenever
    /// GetLevelGrop returns a nonzero group.
    /// </summary>
    int groupLevel;

    public override void AppearUI()
    {
        base.AppearUI();
        Root.SetActive(true);
    }
    public override void HideUI()
    {
        base.HideUI();
        Root.SetActive(false);
    }
    public override void OpenUI(GameUIType _type)
    {
    }

    /// <summary>
    /// 回调，销毁界面对象
    /// </summary>
    public override void CloseUI(GameUIType type)
    {
        GameObject.Destroy(gameObject);
    }
    /// <summary>
    /// After removing the event handler it unloads unused assets and forces a garbage collection.
    /// </summary>
    void OnDestroy()
    {
        grid = null;
        UnitCallBack();
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// 初始化回调函数
    /// </summary>
    public override void InitCallBack()
    {
        GameInfect.Instance.gameExchangeMeritAwardCallBack += ExchangeMeritAwardCallBack;
    }

    public override void UnitCallBack()
    {
        GameInfect.Instance.gameExchangeMeritAwardCallBack -= ExchangeMeritAwardCallBack;
    }
    public override void Init()
    {
        InitCallBack();
        StartCoroutine(InitCanExhangeChild());
    }

    void Awake()
    {
        Ins = this;
        Init();
    }



    /// <summary>
    /// The index must equal a row's GameObject name, which the coroutine sets to its position
    /// counted from 1.
    /// </summary>
    public void ExchangeMeritAwardCallBack(int index)
    {
        Transform trans = grid.transform.FindChild(index.ToString());
        if (trans != null)
        {
            trans.GetComponent<GameUI_Ctrl_GodMerit>().RefreshData();
        }
        label_MeritCount.text = GameInfect.Instance.infect_Data.meritCount.ToString();
        GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_148));
        GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
    }

    /// <summary>
    /// The rows are built only when the level group differs from the one already built.
    /// </summary>
    IEnumerator InitCanExhangeChild()
    {
        int tempInt = GameInfect.Instance.GetLevelGrop();
        if (groupLevel != tempInt)
        {
            groupLevel = tempInt;
            int meritIndex = ClientInfectData.Instance.GetGroupMeritAwardCount(groupLevel);
            // Current-group rows are numbered 1 to meritIndex. With 5 rewards they are named "1"
            // to "5".
            for (int i = 0; i < meritIndex; i++)
            {
                GameObject ob = Instantiate(prefab_MeritChild) as GameObject;
                ob.transform.parent = grid.transform;
                ob.transform.localPosition = Vector3.zero;
                ob.transform.localRotation = Quaternion.identity;
                ob.transform.localScale = Vector3.one;
                GameUI_Ctrl_GodMerit meritUi=ob.GetComponent<GameUI_Ctrl_GodMerit>();
                meritUi.Init(i + 1);
                ob.name = (i + 1).ToString();
                ob.SetActive(true);
            }
            // Preview rows continue that numbering and are set up for group tempInt + 1. With 5
            // current rows and 3 preview rows the preview rows are named "6" to "8".
            int nextGroupCount = ClientInfectData.Instance.GetNextGroupMeritAwardCount(meritIndex);
            for (int i = 0; i < nextGroupCount; i++)
            {
                GameObject ob = Instantiate(prefab_MeritChild) as GameObject;
                ob.transform.parent = grid.transform;
                ob.transform.localPosition = Vector3.zero;
                ob.transform.localRotation = Quaternion.identity;
                ob.transform.localScale = Vector3.one;
                GameUI_Ctrl_GodMerit meritUi = ob.GetComponent<GameUI_Ctrl_GodMerit>();
                meritUi.InitNextGroupMerit(meritIndex + i + 1, tempInt + 1);
                ob.name = (meritIndex + i + 1).ToString();
                // Each preview row is offset down by i cell heights before the grid repositions.
                ob.transform.localPosition -= new Vector3(0, i * grid.cellHeight,0);
                ob.SetActive(true);

                // Waits one frame after each preview row, so a long list is spread over several
                // frames.
                yield return 0;
            }
        }
        // Asks the grid to lay out its children again once every row has been added.
        grid.repositionNow = true;
        label_MeritCount.text = GameInfect.Instance.infect_Data.meritCount.ToString();
        yield return 0;
    }
}
