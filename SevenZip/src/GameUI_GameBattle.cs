/*
 * Builds and runs the stage list for one battle. Awake registers event handlers and starts a
 * coroutine that reads the current battle id from WayPointPathing, then sets the background, name
 * and star labels and adds one GqPrefab row per reachable field under the grid, one row per frame.
 * Row clicks reach EnterBattle or QuickFight, which stop early when the equipment, card or item
 * bag is full. EnterBattle may play a pre-battle dialogue first, and GameBattles answers through
 * EnterBattleCallBack, which loads a fight scene and closes this UI. Reward claims send a server
 * request and subscribe callbacks that unsubscribe themselves, and CloseUI removes the handlers
 * registered in Awake before destroying the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameUI_GameBattle : GameUI
{ 
    /// <summary>
    /// 遊戲關卡總管理
    /// </summary>
    public static GameUI_GameBattle Ins;

    /// <summary>
    /// 自身Root節點
    /// </summary>
    public GameObject root;

    /// <summary>
    /// 排序組件
    /// </summary>
    public UIGrid grid;

    /// <summary>
    /// 戰鬥後面前置
    /// </summary>
    public GameObject GqPrefab;

    /// <summary>
    /// 一大關卡的名稱
    /// </summary>
    public UILabel Label_BattleName;

    /// <summary>
    /// 安全區域
    /// </summary>
    public UIPanel panelRoot;

    /// <summary>
    /// 整個戰鬥的滿星獎勵
    /// </summary>
    public GameUI_Ctrl_BattleAward battleFullStarAward;

    /// <summary>
    /// 整個戰鬥的完成獎勵
    /// </summary>
    public GameUI_Ctrl_BattleAward battleClearAward;

    /// <summary>
    /// 當前關卡獲得的星數顯示
    /// </summary>
    public UILabel label_CurrentStar;

    /// <summary>
    /// 最大可獲得星數顯示
    /// </summary>
    public UILabel label_MaxStar;

    /// <summary>
    /// 快速戰鬥預置路徑
    /// </summary>
    public string quickFightPath;

    /// <summary>
    /// 完成按鈕
    /// </summary>
    public GameObject Bt_Clear;

    /// <summary>
    /// 當前戰鬥的BG
    /// </summary>
    public UISprite sprite_BattleBG;

    /// <summary>
    /// 是否可以拿取滿星獎勵
    /// </summary>
    bool isCanGetFullStarAward = false;

    /// <summary>
    /// 是否可以拿取完成獎勵
    /// </summary>
    bool isCanGetClearAward = false;

    /// <summary>
    /// 當前界面所有關卡
    /// </summary>
    List<GameUI_GuanQiaChildCtrl> listGuanQia;

    /// <summary>
    /// 安全區域的拖拽控制
    /// </summary>
    public UIDraggablePanel m_DragPanel;

    /// <summary>
    /// 正在快速戰鬥的關卡
    /// </summary>
    GameUI_GuanQiaChildCtrl temp_Ctrl;

    /// <summary>
    /// 當前戰鬥類ID號
    /// </summary>
    string CurrentGqId = string.Empty;

    /// <summary>
    /// 存儲進入戰鬥前置對話的FID
    /// </summary>
    string enterFieldId = string.Empty;

    /// <summary>
    /// 存儲進入戰鬥前置對話的BID
    /// </summary>
    string enterBattleId = string.Empty;

    /// <summary>
    /// 銷毀
    /// </summary>
    void OnDestroy()
    {
        // Event handlers are not removed here; that happens only in UnitCallBack, which CloseUI
        // calls.
        Bt_Clear = null;
        panelRoot = null;
        battleFullStarAward = null;
        battleClearAward = null;
        Ins = null;
        listGuanQia.Clear();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    void Awake()
    {
        // Ins is set first so the static reference is valid before the coroutine and any callbacks
        // run.
        Ins = this;
        listGuanQia = new List<GameUI_GuanQiaChildCtrl>();
        InitCallBack();

        // The coroutine runs synchronously up to its first yield, so the labels, award flags and
        // first row are ready before Awake returns.
        StartCoroutine(InitBattleData());
    }

    /// <summary>
    /// 戰鬥界面開啟
    /// </summary>
    void Start()
    {
        // ctrlAppearTime comes from the GameUI base class; after that delay the clear-award panel
        // opens on its own if it can be claimed.
        Invoke("OpenBattleUIOver", ctrlAppearTime);
    }

    /// <summary>
    /// 開啟界面顯示的動畫執行結束
    /// </summary>
    public void OpenBattleUIOver()
    {
        // isCanGetClearAward is set in the synchronous part of InitBattleData, so it is already
        // known when this runs.
        if (isCanGetClearAward)
            ClickDisplayClearAwardUI();
    }

    /// <summary>
    /// 初始化戰鬥數據
    /// </summary>
    IEnumerator InitBattleData()
    {
        //當前戰鬥類Id
        CurrentGqId = WayPointPathing.CurrentPointName;

        //設置背景圖
        sprite_BattleBG.spriteName = "BG_" + CurrentGqId;
        // Resizes the sprite to the native size of the "BG_" + battle id sprite.
        sprite_BattleBG.MakePixelPerfect();

        //當前戰鬥ID
        int iCurrId = GetBattleIndex(CurrentGqId);

        //最新的戰鬥ID
        int iLastId = GetBattleIndex(GameBattles.Instance.nowLastBattleId);

        //關卡數，小關卡數
        int index = 0;

        //判斷是否是最新的戰鬥
        bool isLastField = false;

        // index is the number of field rows to build. For a current Ba10003 and a latest Ba10005
        // (3 < 5), every field of the battle is listed. If they are equal, rows run up to the
        // latest field, so "Ba10005_3" gives 3 rows. A battle beyond the latest leaves index at 0,
        // and no rows are built.
        if (iCurrId > iLastId)
        {
        }
        else if (iCurrId == iLastId)
        {
            // Only in this branch is the last row treated as the newest field.
            index = GetFieldIndex(GameBattles.Instance.nowLastFieldId);
            isLastField = true;
        }
        else
        {
            // For an earlier battle, the row count is the length of the field array in the client
            // battle data.
            index = ClientBattleData.Instance.GetClientBattleCtrl(CurrentGqId).field.Length;
        }
 
        Label_BattleName.text = ClientBattleData.Instance.GetClientBattleCtrl(CurrentGqId).battleName;

        //滿星數
        int maxCount = GameBattles.Instance.GetBattleMaxStar(CurrentGqId);

        //玩家獲得的星數
        int currentStar = GameBattles.Instance.GetBattleCurrentAllStar(CurrentGqId);

        //更新星數
        label_MaxStar.text = "/" + maxCount.ToString();
        // For example, 12 earned of 30 reads "12" next to "/30".
        label_CurrentStar.text = currentStar.ToString();


        //戰鬥不在通關列表中
        if (!ServerBattle.Instance.ServerJudgeBattleInClearanceList(CurrentGqId))
        {
            //將讓完成按鈕旋轉
            Bt_Clear.GetComponent<TweenRotation>().enabled = true;
        }

        //是否可以拿完成獎勵
        if (GameBattles.Instance.BattleCanGetClearAward(CurrentGqId))
            isCanGetClearAward = true;

        //是否可以拿滿星獎勵
        if (GameBattles.Instance.BattleCanGetFullStarAward(CurrentGqId))
            isCanGetFullStarAward = true;

        // Logs the row count and cell height used for the layout below.
        Debug.Log("index is : " + index);
        Debug.Log("grid cellHeight is : " + grid.cellHeight);
        //初始化關卡排版
        for (int i = 0; i < index; i++)
        {
            //克隆遊戲物體
            GameObject tempGo = Instantiate(GqPrefab) as GameObject;
            // The parent is set before scale and position are reset, so the prefab's own transform
            // values do not carry over.
            tempGo.transform.parent = grid.transform;
            tempGo.transform.localScale = Vector3 .one ;
            // Each row is then shifted down by (index - 1 - i) cells. With 3 rows and cellHeight
            // 100, i = 0 goes to -200, i = 1 to -100 and i = 2 to 0, so the highest field sits at
            // the top.
            tempGo.transform.localPosition = Vector3 .zero;

            //有層次感的顯示
            tempGo.transform.localPosition -= new Vector3(0, (index - 1 - i) * grid.cellHeight, 0);
            // The row controller is expected on the prefab's root object.
            GameUI_GuanQiaChildCtrl gg = tempGo.GetComponent<GameUI_GuanQiaChildCtrl>();

            // Field ids are the battle id plus a 1-based index, for example "Ba10003_2", the same
            // format GetFieldIndex parses.
            string field = CurrentGqId + "_" + (i + 1);
            // The third Init argument is false only for the final row when this is the latest
            // battle; every other row gets true.
            if (isLastField && i == (index - 1))
            {
                gg.Init(CurrentGqId, field, false);
            }
            else
            {
                gg.Init(CurrentGqId, field, true);
            }

            // listGuanQia keeps the controllers so ClearListBattles can destroy the rows later.
            listGuanQia.Add(gg);

            //显示子物体
            tempGo.SetActive(true);

            // Yields one frame per row, so building a long list is spread over several frames.
            yield return 0;
        }

        //強制重新制作列表
        grid.repositionNow = true;
        // Waits one frame after requesting repositionNow, so the grid has laid out the rows before
        // the UI is shown.
        yield return 0;

        //界面顯示
        UICtrlShow();

        //打開戰鬥回調
        GameUI_CallBack.Instance.OpenBattle(CurrentGqId);

        //設置滿星獎勵的數值
        battleFullStarAward.Init(CurrentGqId, isCanGetFullStarAward);

        //這裡再次讓拖拽區域釋放，這樣不會出現兩邊卡卡的情況
        m_DragPanel.MoveRelative(new Vector3(0, -10, 0));
        // The two moves cancel out and leave the content where it was.
        m_DragPanel.MoveRelative(new Vector3(0, 10, 0));
    }

    /// <summary>
    /// 初始化回调事件。注册监听。
    /// </summary>
    public override void InitCallBack()
    {
        // Each of these four subscriptions has a matching removal in UnitCallBack, and both
        // methods must stay in step.
        GameBattles.Instance.gameEnterBattleCallBack += EnterBattleCallBack;
        ServerBattle.Instance.serverBattleQuickFightCallBack += QuickFightCallBack;
        GameUI_CallBack.Instance.gameUIAppearCallBack += HandlegameUIAppearCallBack;
        GameUI_CallBack.Instance.gameUIHideCallBack += HandlegameUIHideCallBack;
    }

    /// <summary>
    /// 释放回调。移除监听
    /// </summary>
    public override void UnitCallBack()
    {
        GameBattles.Instance.gameEnterBattleCallBack -= EnterBattleCallBack;
        ServerBattle.Instance.serverBattleQuickFightCallBack -= QuickFightCallBack;
        GameUI_CallBack.Instance.gameUIAppearCallBack -= HandlegameUIAppearCallBack;
        GameUI_CallBack.Instance.gameUIHideCallBack -= HandlegameUIHideCallBack;
    }

    /// <summary>
    /// 打開界面
    /// </summary>
    public override void OpenUI(GameUIType _type)
    {
        // Adds nothing to the base behaviour.
        base.OpenUI(_type);
    }

    /// <summary>
    /// 關閉界面
    /// </summary>
    /// <param name="type">Type.</param>
    public override void CloseUI(GameUIType type)
    {
        // Handlers are removed before Destroy so the singletons stop calling into this destroyed
        // instance. Every close path ends here, including the hide event and EnterBattleCallBack,
        // and each one unloads unused assets and forces a GC.
        UnitCallBack();
        Destroy(this.gameObject);
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    public void Close()
    {
        // CloseUI ignores its type argument, so NONE is only a placeholder value.
        CloseUI(GameUIType.NONE);
    }

    /// <summary>
    /// 獲取傳入ID最後一個ID,是FID
    /// </summary>
    /// <returns>The field index.</returns>
    /// <param name="fieldId">Field identifier.</param>
    int GetFieldIndex(string fieldId)
    {
        // For "Ba10005_3" the split gives ["Ba10005", "3"], so the result is 3. An id without "_"
        // throws IndexOutOfRangeException, and non-numeric text throws FormatException.
        string[] ss = fieldId.Split(new string[] { "_" }, System.StringSplitOptions.None);
        string temp = ss[1];
        int result = int.Parse(temp);
        return result;
    }


    /// <summary>
    /// 獲取傳入ID的BID
    /// </summary>
    /// <returns>The battle index.</returns>
    /// <param name="battleId">Battle identifier.</param>
    int GetBattleIndex(string battleId)
    {
        // Removes every "Ba" and subtracts 10000, so "Ba10003" gives 3 and "Ba10000" gives 0.
        string temp = battleId.Replace("Ba", string.Empty);
        int result = int.Parse(temp) - 10000;
        return result;
    }

    /// <summary>
    /// 清除列圖中所有的項目
    /// </summary>
    public void ClearListBattles()
    {
        // Destroys each row's GameObject and then empties the list, so listGuanQia never holds
        // destroyed rows afterwards.
        foreach (GameUI_GuanQiaChildCtrl gg in listGuanQia)
        {
            Destroy(gg.gameObject);
        }

        listGuanQia.Clear();
    }

    /// <summary>
    /// 外部點擊觸發進入戰鬥的方法，要根據戰鬥是否有前置劇情而決定是否進入戰鬥
    /// </summary>
    /// <param name="battleId">Battle identifier.</param> Bxxx
    /// <param name="fieldId">Field identifier.</param> Bxxx_x
    public void EnterBattle(string battleId, string fieldId)
    {
        // The same three bag checks appear in QuickFight. The first full bag found picks the
        // redirect type, and entry is refused.
        if (GameEquipment.Instance.EquipmentFull())
        {
            GameUI_Con_Other_FastTurn.type = FastTurnType.EquipmentFull;
            GameUI_Con_Other_FastTurn.Ins.InstanceUIObj();
            return;
        }
        if (GameCards.Instance.BagFull())
        {
            GameUI_Con_Other_FastTurn.type = FastTurnType.CardFull;
            GameUI_Con_Other_FastTurn.Ins.InstanceUIObj();
            return;
        }
        if (GameItemData.Instance.beBagFull())
        {
            GameUI_Con_Other_FastTurn.type = FastTurnType.ItemFull;
            GameUI_Con_Other_FastTurn.Ins.InstanceUIObj();
            return;
        }
        // The ids are stored in fields because the dialogue callback receives only a string
        // parameter.
        enterFieldId = fieldId;
        enterBattleId = battleId;
        ClientDramaCtrl dramaCtrl = ClientDramaData.Instance.GetDialogById(DramaOpenType.ENTERTASK, enterFieldId);
        // The dialogue plays only when one exists for this field, has not played yet and the field
        // has zero stars.
        if (dramaCtrl != null && !dramaCtrl.isPlay && GameBattles.Instance.GetStar(enterBattleId, enterFieldId) == 0)
        {
            // Marking it played stops the dialogue from showing again on later entries.
            dramaCtrl.isPlay = true;
            GameBattles.Instance.SetFirstEnterFieldID(enterFieldId);
            //进入戰斗前置
            DialogueControl.instance.InstanceUIObj();
            // When the dialogue ends, EnterBattleDialogueCallBack continues the entry with the
            // stored ids.
            DialogueControl.instance.SetupDialogueData(dramaCtrl.talkId, string.Empty, EnterBattleDialogueCallBack);
        }
        else
        {
            // The first-enter field is cleared when no dialogue runs, so only the dialogue path
            // records one.
            GameBattles.Instance.SetFirstEnterFieldID(string.Empty);
            GameBattles.Instance.EnterBattle(battleId,fieldId);
        }
    }

    private void HandlegameUIHideCallBack()
    {
        // A hide event closes and destroys this UI rather than calling HideUI.
        CloseUI(GameUIType.NONE);
    }


    private void HandlegameUIAppearCallBack()
    {
        AppearUI();
    }

    public override void HideUI()
    {
        base.HideUI();
        // Only root is deactivated, so this component's own GameObject stays active.
        root.SetActive(false);
    }

    public override void AppearUI()
    {
        base.AppearUI();
        root.SetActive(true);
    }

    /// <summary>
    /// 真正進入戰鬥界面回調
    /// </summary>
    /// <param name="fieldId">Field identifier.</param>
    /// <param name="battleType">Battle type. 0   1   2       -1</param>
    /// 普通記錄      輔助記錄  自動記錄    特殊記錄
    public void EnterBattleCallBack(string fieldId, int battleType)
    {
        // "Ba10000_1" always loads the Guide scene whatever battleType is. Types 0, 1 and 2 each
        // map to a scene, and any other value loads nothing.
        if (fieldId.Equals("Ba10000_1"))
        {
            PELTERIA_SceneManager.Ins.BeginLoadFightScene(SceneManager.SCENE.Guide, FightType.None);
        }
        else if (battleType == 0)
        {
            PELTERIA_SceneManager.Ins.BeginLoadFightScene(SceneManager.SCENE.Pve, FightType.None);
        }
        else if (battleType == 1)
        {
            PELTERIA_SceneManager.Ins.BeginLoadFightScene(SceneManager.SCENE.Guide_Support, FightType.None);
        }
        else if (battleType == 2)
        {
            PELTERIA_SceneManager.Ins.BeginLoadFightScene(SceneManager.SCENE.Guide_AutoSkill, FightType.None);
        }
        // The UI closes in every branch, even when no scene load was started.
        CloseUI(GameUIType.NONE);
    }

    /// <summary>
    /// 戰鬥前置對話結束回調
    /// </summary>
    public void EnterBattleDialogueCallBack(string parameter)
    {
        // Uses the ids stored by EnterBattle, because the dialogue passes only its own parameter.
        GameBattles.Instance.EnterBattle(enterBattleId, enterFieldId);
    }

    /// <summary>
    /// 顯示完成按鈕獎勵
    /// </summary>
    public void ClickDisplayClearAwardUI()
    {
        //非初始化
        if (battleClearAward.ts_Root.gameObject.activeSelf)
            return;

        //顯示界面
        battleClearAward.Init(CurrentGqId, isCanGetClearAward);
    }

    /// <summary>
    /// 顯示全星獎勵
    /// </summary>
    public void ClickDisplayFullStarAwardUI()
    {
        //顯示界面
        battleFullStarAward.Init(CurrentGqId, isCanGetFullStarAward);
    }

    /// <summary>
    /// 獲取戰鬥完成獎勵
    /// </summary>
    public void GetBattleClearAward()
    {
        //獲取完成獎勵
        ServerBattle.Instance.GetBattleClearAward(CurrentGqId);
        // The handler is added after the request is sent and removes itself when it fires, so each
        // claim leaves no subscription behind.
        ServerBattle.Instance.getBattleClearAwardCallBack += GetBattleClearAwardCallBack;
    }

    /// <summary>
    /// 獲取戰鬥滿星獎勵
    /// </summary>
    public void GetBattleFullStarAward()
    {
        ServerBattle.Instance.GetBattleFullStarAward(CurrentGqId);
        // The same one-shot subscription pattern as the clear award.
        ServerBattle.Instance.getBattleFullStarAwardCallBack += GetBattleFullStarAwardCallBack;
    }

    /// <summary>
    /// 獲取完成獎勵回調
    /// </summary>
    /// <param name="ctrl">Availables Item.</param>
    /// <param name="getBattleId">Availables get battle identifier.</param>
    public void GetBattleClearAwardCallBack(List<GetItemCtrl> ctrl, string getBattleId)
    {
        ServerBattle.Instance.getBattleClearAwardCallBack -= GetBattleClearAwardCallBack;
        // The received items are shown under this transform.
        GameUI_MainManager.uiManager.OpenGetItem(ctrl, transform);
        // This handler only unsubscribes itself when the item display finishes.
        GameUI_GameGetItem.ins.getItemOverCallBack += HandlegetItemOverCallBack;

        // Later Init calls for the clear-award panel now pass false.
        isCanGetClearAward = false;
        battleClearAward.isInit = false;

        //使完成按鈕停止旋轉
        Bt_Clear.GetComponent<TweenRotation>().enabled = false;
        // Disabling the tween leaves the button at whatever angle it had reached, so the rotation
        // is reset to identity.
        Bt_Clear.transform.localRotation = Quaternion.identity;
        
    }

    private void HandlegetItemOverCallBack()
    {
        GameUI_GameGetItem.ins.getItemOverCallBack -= HandlegetItemOverCallBack;
    }

    /// <summary>
    /// 獲取星星完成獎勵回調
    /// </summary>
    /// <param name="ctrl">Availables Item.</param>
    /// <param name="getBattleId">Availables get battle identifier.</param>
    public void GetBattleFullStarAwardCallBack(List<GetItemCtrl> ctrl, string getBattleId)
    {
        ServerBattle.Instance.getBattleFullStarAwardCallBack -= GetBattleFullStarAwardCallBack;
        //確實領取
        GameUI_MainManager.uiManager.OpenGetItem(ctrl, transform);

        isCanGetFullStarAward = false;
        // The full-star panel is updated through SetGet here, not through Init.
        battleFullStarAward.SetGet();
    }

    /// <summary>
    /// 快速戰鬥
    /// </summary>
    /// <param name="fieldId">Field identifier.</param>
    public void QuickFight(string fieldId, int count, GameObject temp)
    {
        if (GameEquipment.Instance.EquipmentFull())
        {
            GameUI_Con_Other_FastTurn.type = FastTurnType.EquipmentFull;
            GameUI_Con_Other_FastTurn.Ins.InstanceUIObj();
            return;
        }
        if (GameCards.Instance.BagFull())
        {
            GameUI_Con_Other_FastTurn.type = FastTurnType.CardFull;
            GameUI_Con_Other_FastTurn.Ins.InstanceUIObj();
            return;
        }
        if (GameItemData.Instance.beBagFull())
        {
            GameUI_Con_Other_FastTurn.type = FastTurnType.ItemFull;
            GameUI_Con_Other_FastTurn.Ins.InstanceUIObj();
            return;
        }
        // The row is remembered so QuickFightCallBack can refresh its count; that callback relies
        // on this having run first.
        temp_Ctrl = temp.GetComponent<GameUI_GuanQiaChildCtrl>();
        ServerBattle.Instance.QuickFight(fieldId, count);
    }

    /// <summary>
    /// 快速戰鬥回調
    /// </summary>
    /// <param name="fieldId">Field identifier.</param>
    public void QuickFightCallBack(string fieldId, List<List<DropCtrl>> listDrop)
    {
        // The server reply is handled only after the remembered row is refreshed.
        temp_Ctrl.RefreshCount();
        // The result prefab is loaded from quickFightPath in Resources on every reply.
        GameObject go = (GameObject)Instantiate((GameObject)Resources.Load(quickFightPath));
        go.transform.parent = transform;
        // The result panel is centred on this UI with a z offset of -1100.
        go.transform.localPosition = new Vector3(0, 0, -1100);
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
        GameUI_BattleQuickFightUI gbqfui = go.GetComponent<GameUI_BattleQuickFightUI>();
        // Passes the field id and one drop list per fight run.
        gbqfui.Init(fieldId, listDrop);
    }
}
