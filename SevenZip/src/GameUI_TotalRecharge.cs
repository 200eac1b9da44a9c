/*
 * Lists the total-recharge reward rows. On Awake it registers callbacks, plays the open animation
 * and builds one row per ClientTotalRecharge entry; closing destroys the whole page.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUI_TotalRecharge : GameUI {

    public GameObject baseObj;

    public UITable table;

    public List<GameUI_Ctrl_TotalRecharge> args;

    void Awake() {
        InitCallBack();
        PlayerUIAnimation();
        Init();
    }

    public override void OpenUI(GameUIType _type) {
        base.OpenUI(_type);
    }

    public override void CloseUI(GameUIType type) {
        Close();
    }

    public void Close() {
        Destroy(gameObject);
    }

    /// <summary>
    /// Each row is named by its index, given its data entry, initialised and set to state false.
    /// repositionNow then asks the UITable to lay the rows out again.
    /// </summary>
    public override void Init() {
        args = new List<GameUI_Ctrl_TotalRecharge>();
        for (int i = 0; i < ClientTotalRecharge.Instance.datas.Count; i++) {
            var info = ClientTotalRecharge.Instance.datas[i];
            GameObject o = (GameObject)Instantiate(baseObj);
            o.transform.parent = table.gameObject.transform;
            var ob = o.GetComponent<GameUI_Ctrl_TotalRecharge>();
            args.Add(ob);
            o.name = i.ToString();
            ob.arg = info;
            ob.Init();
            ob.SetState(false);
        }
        table.repositionNow = true;
    }

    public override void InitCallBack() {
        base.InitCallBack();
    }

    public override void UnitCallBack() {
        base.UnitCallBack();
    }
}
