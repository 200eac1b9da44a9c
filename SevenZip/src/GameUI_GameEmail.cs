/*
 * Shows the player's mailbox as a grid with one row per unexpired email, built once in Init from
 * GameEmail's data. When GameEmail reports that an email was read, the matching row is removed,
 * the grid is laid out again shortly after, and any items it gave are shown. Rows are tracked by
 * email id, so each row can be found when its read notice arrives.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameUI_GameEmail : GameUI
{
    public static GameUI_GameEmail Ins;

    public GameObject Prefab_Email;
    
    public UIGrid grid;

    /// <summary>
    /// Email id to its row object; Init fills it and the read callback removes from it.
    /// </summary>
    private Dictionary<string, GameObject> dic_Obj;

    public override void OpenUI(GameUIType _type)
	{
	}
	/// <summary>
	/// Does not call base.CloseUI; callbacks are removed by OnDestroy when Destroy takes effect.
	/// </summary>
	public override void CloseUI(GameUIType type)
	{
        GameUI_Ctrl_PlayerInfo.Ins.DisEmailEff();
        Destroy(this.gameObject);
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
	}
    void OnDestroy()
    {
        UnitCallBack();
    }

    public override void InitCallBack() 
    {
        GameEmail.Instance.gameEmailReadCallBack += HandlegameEmailReadCallBack;
    }
    public override void UnitCallBack()
    {
        GameEmail.Instance.gameEmailReadCallBack -= HandlegameEmailReadCallBack;
    }

    /// <summary>
    /// 初始化UI
    /// </summary>
    public override void Init()
    {
        InitCallBack();

        dic_Obj = new Dictionary<string, GameObject>();
        // Expired emails get no row. Dictionary.Add throws if two entries share an emailId.
        foreach (GameEmailCtrl data in GameEmail.Instance.dic_EmailData.Values)
        {
            if (data.JudgeIsPastDue())
            {
                continue;
            }
            GameObject _obj = (GameObject)Instantiate(Prefab_Email);

            _obj.transform.parent = grid.transform;
            _obj.transform.localPosition = Vector3.zero;
            _obj.transform.localRotation = Quaternion.identity;
            _obj.transform.localScale = Vector3.one;

            GameUI_Ctrl_Email _email = _obj.GetComponent<GameUI_Ctrl_Email>();

            _email.Init(data);
            _obj.SetActive(true);

            dic_Obj.Add(data.emailId, _obj);
        }

        grid.repositionNow = true;
    }

    void Awake()
    {
        Ins = this;

        #region UI Init
        Init();
        PlayerUIAnimation();
        #endregion
    }

    /// <summary>
    /// 关闭
    /// </summary>
    public void ClickClose()
    {
        CloseUI(GameUIType.NONE);
    }
    /// <summary>
    /// 打开邮件详情界面
    /// </summary>
    /// <param name="emailId"></param>
    public void OpenEmailInfo(string emailId)
    {
        // The detail panel prefab is loaded by the resource path held on GameUI_Con_Email,
        // parented under this screen, and placed at z -100.
        GameObject _child = (GameObject)Instantiate(Resources.Load(GameUI_Con_Email.Ins.emailContentUI));
        _child.transform.parent = base.transform;
        _child.transform.localPosition = new Vector3(0, 0, -100);
        _child.transform.localRotation = Quaternion.identity;

        EmailPanel_UI panel = _child.GetComponent<EmailPanel_UI>();
        panel.InitDate(emailId);
        _child.SetActive(true);
    }

    /// <summary>
    /// Handles the game email call back.
    /// </summary>
    /// <param name="emailId">Email identifier.</param>
    /// <param name="drop">Drop.</param>
    private void HandlegameEmailReadCallBack(string emailId, List<GetItemCtrl> drop)
    {
        if (dic_Obj.ContainsKey(emailId))
        {
            Destroy(dic_Obj[emailId].gameObject);
            dic_Obj.Remove(emailId);

            // Destroy only takes effect after the current frame, so the grid is repositioned 0.2
            // seconds later, after the row is gone, rather than right away.
            Invoke("RefreshEmailPanelUI", 0.2f);
            if (drop.Count > 0)
            {
                GameUI_MainManager.uiManager.OpenGetItem(drop, this.transform);
            }
        }
    }

    private void RefreshEmailPanelUI()
    {
        grid.repositionNow = true;
    }
}
