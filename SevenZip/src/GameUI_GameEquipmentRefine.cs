/*
 * Runs the refine panel for the equipment in the static equipmentId. The player fills slots with
 * equipment and chips to feed into it, either through a separate choose panel (this panel hides
 * until one of that panel's events fires) or through auto-choose. chooseEquipList and
 * chooseChipList hold the selection. Every change calls SetExpBar, which sums exp and gold over
 * both lists, draws the exp bar and predicts the resulting level and value. ClickRefine sends the
 * joined ids to GameEquipment, and RefineCallBack clears the selection and redraws through ReInit.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GameUI_GameEquipmentRefine : GameUI {

    /// <summary>
    /// Bar width, as local x scale, for a full level. The empty bar uses MIN_BAR_NUM rather than 0.
    /// </summary>
    public const float MAX_BAR_NUM = 286f;
    public const float MIN_BAR_NUM = 0.1f;

    public delegate void CloseEquipmentRefineCallBack();
    /// 背包界面刷新回调
    public event CloseEquipmentRefineCallBack closeEquipmentRefineCallBack;

    /// <summary>
    /// Awake reads this through Init, so it must be set before the panel object is created.
    /// </summary>
    public static string equipmentId;
    public static GameUI_GameEquipmentRefine Ins;

    /// 选择装备列表
    public List<GameUI_Ctrl_EquipmentRefine> items;
    /// 装备图标
    public UITexture icon;
    /// 装备名称
    public UILabel name;
    /// 经验条
    public Transform bar;
    /// 经验条数字
    public UILabel barNum;
    /// 消耗金币
    public UILabel goldNum;
    /// 选择装备石列表
    public List<string> chooseChipList;
    /// 选择装备栏表
    public List<string> chooseEquipList;
    /// 装备石列表
    public List<GameEquipmentChipCtrl> gameClipList; 
    /// 装备列表
    public List<GameEquipmentCtrl> gameEquipList;
    /// 强化前属性
    public UILabel addValueBefore;
    /// 强化后属性
    public UILabel addValueAfter;

    /// 增加总经验
    public int exp;
    /// 消耗总金币
    public int gold;
    /// 升级本装备级所需总经验
    public int levelNeedExp;

    /// 对话框显示
    public GameObject tipsObj;
    /// 对话框内容
    public UILabel tipsNr;


    void Awake()
    {
        Ins = this;

        Init();


    }
    /// <summary>
    /// Unlike ReInit, this also subscribes to the refine result, sets the icon and name, and sets
    /// the selection flag.
    /// </summary>
    public override void Init()
    {
        base.Init();
        GameEquipmentCtrl ctrl = GameEquipment.Instance.dic[equipmentId];

        SetExpBar();
        // The flag is set only when teamIndex is -1, and Close clears it under the same condition.
        if (ctrl.teamIndex == -1)
        {
            ctrl.isRefineSelect = true;
        }

        icon.mainTexture = HxSingleton<HxIO>.Ins.LoadEquip(ctrl.icon);

        name.text = ctrl.name;

        addValueBefore.text = "LV." + ctrl.plusLevel + " " + GameUI_Detail_Equipment.GetTypeDetail(ctrl.plusType) + " " + ctrl.plusValue;
  

        InitCallBack();

        //选择装备栏
        foreach (GameUI_Ctrl_EquipmentRefine item in items)
        {
            item.Init();
        }

        tipsObj.SetActive(false);

        //说明：设置详解中需要在\n前按#进行换行，这里会把#替换转成\n
        tipsNr.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_390).Replace("#", "\n");
    }

    /// <summary>
    /// Redraw after a refine. It reads the updated record and, with empty lists, resets every slot.
    /// </summary>
    public void ReInit()
    {
        GameEquipmentCtrl ctrl = GameEquipment.Instance.dic[equipmentId];

        SetExpBar();

        addValueBefore.text = "LV." + ctrl.plusLevel + " " + GameUI_Detail_Equipment.GetTypeDetail(ctrl.plusType) + " " + ctrl.plusValue;
   
        foreach (GameUI_Ctrl_EquipmentRefine item in items)
        {
            item.Init();
        }
    }

    void Close()
    {
        if (closeEquipmentRefineCallBack != null)
            closeEquipmentRefineCallBack();

        UnitCallBack();

        GameEquipmentCtrl ctrl = GameEquipment.Instance.dic[equipmentId];

        // Undoes the flag that Init set.
        if (ctrl.teamIndex == -1 && ctrl.isRefineSelect)
        {
            ctrl.isRefineSelect = false;
        }

        Destroy(gameObject);
    }

    public void ClickClose()
    {
        // The equipment panel is switched back before this panel is destroyed.
        if (GameUI_GameEquipment.Ins != null)
        {
            GameUI_GameEquipment.Ins.TurnToEquipment();
        }

        CloseUI(GameUIType.NONE);
    }

    public void ClickOpenTips()
    {
        tipsObj.SetActive(true);
    }
    public void ClickCloseTips()
    {
        tipsObj.SetActive(false);
    }

    public override void CloseUI(GameUIType type)
    {
        base.CloseUI(type);
        Close();
    }

    public override void HideUI()
    {
        base.HideUI();
        gameObject.SetActive(false);
    }

    public override void AppearUI()
    {
        base.AppearUI();
        gameObject.SetActive(true); 
    }


    public override void InitCallBack()
    {
        GameEquipment.Instance.gameRefineEquipOKCallBack += RefineCallBack;   
    }

    public override void UnitCallBack()
    {
        GameEquipment.Instance.gameRefineEquipOKCallBack -= RefineCallBack; 
    }


    public void ClickChoose()
    {
        GameUI_Con_EquipChooseRefine.Ins.InstanceUIObj();
               // Both events are subscribed, and each handler removes both, so whichever fires
               // first ends the subscription for this opening.
               GameUI_GameEquipmentChoose_Refine.instance.chooseEquipCallBack += OnChooseCallBack;
        GameUI_GameEquipmentChoose_Refine.instance.closeChooseCallBack += OnCloseCallBack;
        // Hidden while choosing. AppearUI in either handler shows it again.
        HideUI();
    }

    public void ClickAutoChoose()
    {
        // Auto-choose replaces the selection with at most 5 entries: equipment first in
        // SortEquipment_Refine order, then chips. For example, 3 equipment and 4 chips give 3
        // equipment and 2 chips.
        chooseEquipList.Clear();
        chooseChipList.Clear();

        gameClipList = GameEquipment.Instance.GetEquipmentChip_Refine();
        gameEquipList = GameEquipment.Instance.SortEquipment_Refine();
        // A single counter across both loops makes the cap of 5 count equipment and chips
        // together.
        int index=0;
        foreach(GameEquipmentCtrl ctrl in gameEquipList)
        {
            if (index >= 5)
                break;
            chooseEquipList.Add(ctrl.id);
            index++;
        }
        foreach(GameEquipmentChipCtrl ctrl in gameClipList)
        {
            if (index >= 5)
                break;
            chooseChipList.Add(ctrl.id);
            index++;
        }

        ShowItems();
    }

    public void ClickRefine()
    {
        string equipIdStr = string.Empty;

        string chipIdStr = string.Empty;

        // Joins ids with "_", e.g. a, b, c gives "a_b_c". An empty list gives an empty string.
        for (int i = 0; i < chooseEquipList.Count; i++)
        {
            if(i == 0)
            {
                equipIdStr += chooseEquipList[i];
            }
            else
            {
                equipIdStr = equipIdStr + "_" + chooseEquipList[i];
            }
        }

        for (int i = 0; i < chooseChipList.Count; i++)
        {
            if(i == 0)
            {
                chipIdStr += chooseChipList[i];
            }
            else
            {
                chipIdStr = chipIdStr + "_" + chooseChipList[i];
            }
        }
        Debug.Log(equipmentId + ":" + equipIdStr + ":" + chipIdStr);
        GameEquipment.Instance.RefineEquipment(equipmentId, equipIdStr, chipIdStr);

    }

    /// <summary>
    /// Refine finished: the consumed selection is cleared, so the bar shows only the stored exp
    /// again.
    /// </summary>
    public void RefineCallBack(ServerEquipmentIdentifyFeedBack res)
    {
        // 清空被重铸装备 数据

        chooseEquipList.Clear();
        chooseChipList.Clear();

        ReInit();
    }

    public void OnChooseCallBack()
    {
        GameUI_GameEquipmentChoose_Refine.instance.chooseEquipCallBack -= OnChooseCallBack;
        GameUI_GameEquipmentChoose_Refine.instance.closeChooseCallBack -= OnCloseCallBack;
        ShowItems();
        AppearUI();
    }

    public void OnCloseCallBack()
    {
        GameUI_GameEquipmentChoose_Refine.instance.chooseEquipCallBack -= OnChooseCallBack;
        GameUI_GameEquipmentChoose_Refine.instance.closeChooseCallBack -= OnCloseCallBack;
        AppearUI();
    }

    /// <summary>
    /// Slots are filled in order, equipment first (true) and then chips (false). The remaining
    /// slots are reset. The combined selection must not exceed items.Count, because slots are
    /// indexed directly.
    /// </summary>
    public void ShowItems()
    {
        int index = 0;

        foreach (string equipId in chooseEquipList)
        {
            items[index].ShowItem(equipId, true);
            index++;
        }

        foreach (string equipId in chooseChipList)
        {
            items[index].ShowItem(equipId, false);
            index++;
        }

        for (; index < items.Count; index++)
        {
            items[index].Init();
        }

        SetExpBar();
    }

    /// <summary>
    /// 设置经验条，经验数字，金币数字，增加属性
    /// </summary>
    private void SetExpBar()
    {
        // Totals are rebuilt from zero on each call, so removing a selection lowers them.
        exp = 0;
        gold = 0;
        foreach (string equipId in chooseEquipList)
        {
            ComputeExpAndCost(equipId, true);
        }

        foreach (string equipId in chooseChipList)
        {
            ComputeExpAndCost(equipId, false);
        } 
        GameEquipmentCtrl ctrl = GameEquipment.Instance.dic[equipmentId];
        // The table is used as cumulative exp thresholds per level. levelNeedExp is the width of
        // the current level, e.g. thresholds 1=100 and 2=250 give 150 at level 1.
        levelNeedExp =  ClientEquipment.Instance.dic_RefineNeedExp[(ctrl.plusLevel + 1).ToString()] - ClientEquipment.Instance.dic_RefineNeedExp[ctrl.plusLevel.ToString()];
        exp += ctrl.plusExp;
        print(ctrl.plusExp);
        // Progress inside the current level. For example, plusExp 120 plus 60 from selections
        // gives exp 180 and currne 80.
        int currne = exp - ClientEquipment.Instance.dic_RefineNeedExp[ctrl.plusLevel.ToString()];

        // Full bar at or past the next level, minimum bar at zero or below, otherwise
        // proportional: 286*80/150 ≈ 152.5.
        if (currne >= levelNeedExp)
        {
            if (null != bar)
            {
                bar.localScale = new Vector3(MAX_BAR_NUM, 32, 1);
            }
        }
        else if (currne <= 0)
        {
            if (null != bar)
            {
                bar.localScale = new Vector3(MIN_BAR_NUM, 32, 1);
            }
        }
        else
        {
            if (null != bar)
            {
                bar.localScale = new Vector3(MAX_BAR_NUM * currne / levelNeedExp, 32, 1);
            }
        }
        int exInt = currne * 100 / levelNeedExp;

        // Not clamped, so it can read e.g. "200/150" when the selection passes the next level.
        barNum.text = currne + "/" + levelNeedExp;
        goldNum.text = gold.ToString();
        // The predicted value is the per-level value (plusValue divided by plusLevel) times the
        // level that ComputeLevel predicts.
        addValueAfter.text = "LV." + ComputeLevel(ctrl.plusLevel) + " " + GameUI_Detail_Equipment.GetTypeDetail(ctrl.plusType) + (ctrl.plusValue/ctrl.plusLevel)*ComputeLevel(ctrl.plusLevel);
    }

    /// <summary>
    /// 计算本装备在增加总经验后会升级到多少级
    /// </summary>
    /// <param name="tempLevel"></param>
    /// <returns></returns>
    private int ComputeLevel(int tempLevel)
    {

        // Recurses one level at a time while total exp reaches the next threshold. For example,
        // exp 300 with 2=250 and 3=400 from level 1 returns 2. A key for each level+1 reached must
        // exist.
        int tempExperience = ClientEquipment.Instance.dic_RefineNeedExp[(tempLevel + 1).ToString()];
        if (exp >= tempExperience)
        {
            return ComputeLevel(tempLevel + 1);
        }
        else
        {
            return tempLevel;
        }

    }

    /// <summary>
    /// 计算本次操作的装备经验，消耗金币
    /// </summary>
    /// <param name="equipId"></param>
    /// <param name="isEquip"></param>
    private void ComputeExpAndCost(string equipId, bool isEquip)
    {
        if (isEquip)
        {
            GameEquipmentCtrl equipCtrl = GameEquipment.Instance.dic[equipId];
            // Equipment exp and gold come from table "3" by quality and count once per item.
            RefineMessage message = ClientEquipment.Instance.dic_RefineMessage["3"][((int)equipCtrl.quality).ToString()];
            exp += message.exp;
            gold += message.gold;
        }
        else
        {
            ClientEquipmentCtrl chipCtrl = ClientEquipment.Instance.dic[equipId];
            // Chips use table "12" by quality, multiplied by the stack count. For example, 10 exp
            // and 5 gold with 4 chips add 40 and 20.
            RefineMessage message = ClientEquipment.Instance.dic_RefineMessage["12"][chipCtrl.quality.ToString()];
            exp += message.exp * GameEquipment.Instance.chipDic[equipId].count;
            gold += message.gold * GameEquipment.Instance.chipDic[equipId].count;
        }
    }

    /// <summary>
    /// 取消选择
    /// </summary>
    /// <param name="obj"></param>
    public void ClickReduce(GameObject obj)
    {
        // The clicked object's parent is the slot. Its id is removed from the list matching its
        // isEquip flag, then the slot is reset and the totals are recomputed.
        GameUI_Ctrl_EquipmentRefine refineUI = obj.transform.parent.GetComponent<GameUI_Ctrl_EquipmentRefine>();
        if (refineUI.isEquip)
        {
            chooseEquipList.Remove(refineUI.equipId);
        }
        else
        {
            chooseChipList.Remove(refineUI.equipId);
        }

        refineUI.Init();
        SetExpBar();
    }
}
