/*
 * Shows a slide-out list of battle stages. Awake subscribes to ServerBattle's award callbacks, and
 * Start runs Init. Init sets the current background and title sprites from the latest battle id
 * and marks each list entry as unlocked or hidden. DisplayRoot slides the list in from x = -500,
 * closes other UI, enables the background blocker and raises displayBattleListCallBack once the
 * tween ends. HideRoot slides the list back out. Battle clicks open the battle UI only for
 * unlocked ids, which are recorded in dic.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
public class GameUI_GameBattleList : GameUI
{
    public static GameUI_GameBattleList Ins = null;
    /// <summary>
    /// Found in Init as the "HidePanel(Clone)" child of Tp_Root. If that child is missing, reading
    /// .gameObject throws.
    /// </summary>
    private GameObject BgCollider;
    public TweenPosition Tp_Root;
    public Transform listRoot;
    public UISprite currentBG;
    public UISprite currentFont;

    /// <summary>
    /// Set of unlocked battle ids, each stored as both key and value; only membership is ever
    /// checked.
    /// </summary>
    private Dictionary<string, string> dic;
    /// <summary>
    /// True while the list is slid in. HideRoot returns early when it is false, so repeated hides
    /// do nothing.
    /// </summary>
    private bool isDisplay;

    public delegate void DisplayBattleListCallBack();

    /// <summary>
    /// Raised by DisplayRootOver after the slide-in; subscribers are not held by this class.
    /// </summary>
    public event DisplayBattleListCallBack displayBattleListCallBack;

    void OnDestroy()
    {
        UnitCallBack();
        currentBG = null;
        currentFont = null;
    }

    /// <summary>
    /// Skips the base open and only plays the entry animation.
    /// </summary>
    public override void OpenUI(GameUIType _type)
    {
        PlayerUIAnimation();
    }

    /// <summary>
    /// Slides the list out but keeps the object; Close is the path that destroys it.
    /// </summary>
    public override void CloseUI(GameUIType type)
    {
        base.CloseUI(type);
        HideRoot();
    }

    public void Close()
    {
        UnitCallBack();
        Destroy(gameObject);
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    public override void Init()
    {
        //设置第一张默认背景
        string _battTempId = GameBattles.Instance.nowLastBattleId;
        // The sprite names are built from the latest battle id: an id X gives "BG_X" and "Font_X".
        currentBG.spriteName = "BG_" + _battTempId;
        currentFont.spriteName = "Font_" + _battTempId;
        currentBG.MakePixelPerfect();
        currentFont.MakePixelPerfect();
        dic = new Dictionary<string, string>();
        string tempId = GameBattles.Instance.nowLastBattleId;
        foreach (Transform item in listRoot)
        {
            string type = item.GetComponent<GameUI_Ctrl_BattleList>().battleId;
            // An entry is unlocked when its battleId is equal to the latest id or orders before it
            // in string comparison.
            if (type.CompareTo(tempId) == -1 || type.Equals(tempId))
            {
                // Add throws if two entries share a battleId.
                dic.Add(type, type);
                item.GetComponent<GameUI_Ctrl_BattleList>().SetStar();
            }
            else
            {
                item.GetComponent<GameUI_Ctrl_BattleList>().SetBGHide();
            }
        }
        BgCollider = Tp_Root.transform.Find("HidePanel(Clone)").gameObject;
        CloseCollider();
    }

    public override void InitCallBack()
    {
        ServerBattle.Instance.getBattleFullStarAwardCallBack += GetBattleFullStarAwardCallBack;
        ServerBattle.Instance.getBattleClearAwardCallBack += GetBattleClearAwardCallBack;
    }

    public override void UnitCallBack()
    {
        ServerBattle.Instance.getBattleFullStarAwardCallBack -= GetBattleFullStarAwardCallBack;
        ServerBattle.Instance.getBattleClearAwardCallBack -= GetBattleClearAwardCallBack;
    }

    public void GetBattleFullStarAwardCallBack(List<GetItemCtrl> ctrl, string getBattleId)
    {
        // Refreshes the reward box only for unlocked entries, found as the child named
        // "<id>_List".
        if (dic.ContainsKey(getBattleId))
        {
            listRoot.FindChild(getBattleId + "_List").GetComponent<GameUI_Ctrl_BattleList>().ResetBoxOpen();
        }
    }

    public void GetBattleClearAwardCallBack(List<GetItemCtrl> ctrl, string getBattleId)
    {
        if (dic.ContainsKey(getBattleId))
        {
            listRoot.FindChild(getBattleId + "_List").GetComponent<GameUI_Ctrl_BattleList>().ResetBoxOpen();
        }
    }

    void Awake()
    {
        Ins = this;

        InitCallBack();
    }

    // Use this for initialization
    void Start()
    {
        Init();
        isDisplay = false;
    }

    /// <summary>
    /// 显示卷轴
    /// </summary>
    public void DisplayRoot()
    {
        // While shown, the whole panel moves to z = -1050; HideRoot sets it back to 0.
        transform.localPosition = new Vector3(0, 0, -1050);
        Tp_Root.from = new Vector3(-500, 0, 0);
        Tp_Root.to = Vector3.zero;
        Tp_Root.duration = 0.3f;
        Tp_Root.Play(true);
        isDisplay = true;
        Tp_Root.Reset();
        GameUI_MainManager.CloseAllUI();
        GameUI_MainManager.uiManager.CloseMainMenuUI(GameUIType.NONE);
        OpenCollider();

        // Fires the callback by method name after the 0.3 s slide-in.
        Invoke("DisplayRootOver", Tp_Root.duration);
    }

    public void DisplayRootOver()
    {
        if (displayBattleListCallBack != null)
        {
            displayBattleListCallBack();
        }
    }

    /// <summary>
    ///  隐藏卷轴
    /// </summary>
    public void HideRoot()
    {
        if (!isDisplay)
        {
            return;
        }

        Tp_Root.from = Vector3.zero;
        Tp_Root.to = new Vector3(-500, 0, 0);
        // The slide-out is faster than the slide-in: 0.1 s against 0.3 s.
        Tp_Root.duration = 0.1f;
        Tp_Root.Reset();
        Tp_Root.Play(true);
        isDisplay = false;
        CloseCollider();
        transform.localPosition = new Vector3(0, 0, 0);
    }

    public void OnClickDisplayHideBt()
    {
        if (isDisplay)
        {
            HideRoot();
        }
        else
        {
            DisplayRoot();
        }
    }

    //屏蔽点击列表以外的区域
    public void CloseCollider()
    {
        BgCollider.SetActive(false);
    }

    //开启点击列表以外的区域
    public void OpenCollider()
    {
        BgCollider.SetActive(true);
    }

    public void OnClickBattleBt(GameObject ob)
    {
        // The battle id is the part of the button name before the first underscore, so "X_List"
        // gives "X". Clicks on locked ids are ignored.
        string[] s = ob.name.Split('_');
        if (dic.ContainsKey(s[0]))
        {
            HideRoot();
            // The waypoint is set before the battle UI opens.
            WayPointPathing.CurrentPointName = s[0];
            GameUI_MainManager.CloseAllUI();
            GameUI_Con_Battle.Ins.InstanceUIObj();
        }
    }

    public void OnClickCityBt(GameObject ob)
    {
        HideRoot();
        // Sets the waypoint to "City" and starts loading the city scene.
        WayPointPathing.CurrentPointName = "City";
        PELTERIA_SceneManager.Ins.BeginLoadCity();
    }

    void OnClickCurrentBt()
    {
        HideRoot();
        // Jumps to the latest battle directly, without the dic check used for list clicks.
        WayPointPathing.CurrentPointName = GameBattles.Instance.nowLastBattleId;
        GameUI_MainManager.CloseAllUI();
        GameUI_Con_Battle.Ins.InstanceUIObj();
    }
}
