/*
 * Drives the equipment bag screen: it switches between the equipment and chip tabs, keeps the
 * "held/capacity" label up to date, and handles selling selected items or whole quality groups
 * through GameEquipment. Confirmation and detail dialogs are wired with temporary event
 * subscriptions that their own handlers remove. Finishing a sale destroys this screen and calls
 * the bag container to instance it again, and opening the upgrade view only hides the first child
 * so that this object and its subscriptions stay alive. Closing removes the GameEquipment
 * subscriptions, clears the child managers and releases the shared icon cache.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUI_GameEquipment : GameUI
{
    public static GameUI_GameEquipment Ins;
    public GameUI_Ctrl_EquipmentManager equipCtrlManager;
    public GameUI_Ctrl_EquipmentChipManager equipmentChipManager;
    public GameUI_Ctrl_ChooseTagManager chooseTag;

    public GameObject btn_sell;
    public GameObject btn_sellQuality;

    public string nowEquipmentId;

    public UILabel nowCount;

    public GameUI_Ctrl_BiaoQian equipmentBiaoQian;
    public GameUI_Ctrl_BiaoQian chipBiaoQian;
    void Awake()
    {
        Ins = this;
        Init();
    }
    /// <summary>
    /// Clears the child managers and every entry of the shared icon list before emptying it, then
    /// unloads unused assets and runs a garbage collection.
    /// </summary>
    void Clear()
    {
        btn_sell = null;
        btn_sellQuality = null;
        nowCount = null;
        equipCtrlManager.Clear();
        equipmentChipManager.Clear();
        chooseTag.Clear();
        equipmentBiaoQian.Clear();
        chipBiaoQian.Clear();

        for (int i = 0; i < HxSingleton<HxIO>.Ins.ICON.Count; i++)
        {
            HxSingleton<HxIO>.Ins.ICON[i] = null;
        }
        HxSingleton<HxIO>.Ins.ICON.Clear();
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
    //初始化
    public override void Init()
    {
        // Subscribes first, then shows the equipment tab, which also initialises the equipment
        // manager.
        InitCallBack();

        PlayerUIAnimation();
        TurnToEquipment();
        nowCount.text = GameEquipment.Instance.dic.Keys.Count + "/" + GameEquipment.Instance.nowOpenCount.ToString();
    }
    //关闭
    public override void CloseUI(GameUIType type)
    {
        Close();
        base.CloseUI(GameUIType.NONE);
    }

    /// <summary>
    /// Turns off scroll recycling in both managers before closing, so that neither keeps working
    /// during teardown.
    /// </summary>
    public void ClickClose()
    {
        equipCtrlManager.needChange = false;
        equipmentChipManager.needChange = false;
        CloseUI(GameUIType.NONE);
    }
    private void Close()
    {
        UnitCallBack();
        Clear();

        Destroy(this.gameObject);
    }

    /// <summary>
    /// Only the first child is toggled, so this object and its subscriptions stay alive while it is
    /// hidden.
    /// </summary>
    public override void HideUI()
    {
        gameObject.transform.GetChild(0).gameObject.SetActive(false);
    }
    public override void AppearUI()
    {
        gameObject.transform.GetChild(0).gameObject.SetActive(true);
    }
    public override void InitCallBack()
    {
        GameEquipment.Instance.gameResolveEquipmentOKCallBack += ResolveEquipmentOKCallBack;
        GameEquipment.Instance.gameAssemblyEquipmentOKCallBack += EquipmentAsemblyOKCallBack;
    }

    public override void UnitCallBack()
    {
        GameEquipment.Instance.gameResolveEquipmentOKCallBack -= ResolveEquipmentOKCallBack;
        GameEquipment.Instance.gameAssemblyEquipmentOKCallBack -= EquipmentAsemblyOKCallBack;
    }
    /// <summary>
    /// 显示装备
    /// </summary>
    public void TurnToEquipment()
    {
        equipCtrlManager.gameObject.SetActive(true);
        equipmentChipManager.gameObject.SetActive(false);
        equipCtrlManager.Init();
        btn_sell.SetActive(true);
        btn_sellQuality.SetActive(true);
        equipmentBiaoQian.Choose();
        chipBiaoQian.UnChoose();
        nowCount.text = GameEquipment.Instance.dic.Keys.Count + "/" + GameEquipment.Instance.nowOpenCount.ToString();
    }
    /// <summary>
    /// 显示芯片
    /// </summary>
    public void TurnToChip()
    {
        equipCtrlManager.gameObject.SetActive(false);
        equipmentChipManager.gameObject.SetActive(true);
        equipmentChipManager.Init();
        btn_sell.SetActive(false);
        btn_sellQuality.SetActive(false);
        equipmentBiaoQian.UnChoose();
        chipBiaoQian.Choose();
        // The chip tab counts chipDic entries against the same capacity used by the equipment tab.
        nowCount.text = GameEquipment.Instance.chipDic.Keys.Count + "/" + GameEquipment.Instance.nowOpenCount.ToString();
    }

    /// <summary>
    /// 分解
    /// </summary>
    public void ResolveEquipment()
    {
        // The whole sale stops at the first chosen item that is equipped (teamIndex not -1) or
        // upgraded (level above 0). Otherwise the prices are added up by equipId: items priced 50
        // and 80 give 130.
        if (equipCtrlManager.chooseList.Count != 0)
        {
            int totalPoint = 0;
            foreach (string chooseEquipmentId in equipCtrlManager.chooseList)
            {
                if (GameEquipment.Instance.dic[chooseEquipmentId].teamIndex != -1)
                {
                    EquipInTeamMessageBoxOpen();
                    return;
                }
                if (GameEquipment.Instance.dic[chooseEquipmentId].level > 0)
                {
                    GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10125));
                    GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
                    return;
                }
                totalPoint = totalPoint + ClientEquipment.Instance.dic[GameEquipment.Instance.dic[chooseEquipmentId].equipId].price;
            }
            RemoveConfirmMessageBoxOpen(totalPoint);
        }
    }
    //穿戴中的装备无法出售
    private void EquipInTeamMessageBoxOpen()
    {
        GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_162));
        GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
    }
    /// <summary>
    /// 分解信息框
    /// </summary>
    private void RemoveConfirmMessageBoxOpen(int point)
    {
        string tempString = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_163) + point.ToString() + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_164);
        GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.ALL, tempString);
        GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
        // Resolve and Cancel each remove both handlers, so only one answer from this dialog
        // reaches the screen.
        GameUI_Confirm.Ins.clickConfirmCallBack += Resolve;
        GameUI_Confirm.Ins.clickCancelCallBack += Cancel;
    }
    private void Resolve()
    {
        GameEquipment.Instance.ResolveEquipment(equipCtrlManager.chooseList);
        GameUI_Confirm.Ins.clickConfirmCallBack -= Resolve;
        GameUI_Confirm.Ins.clickCancelCallBack -= Cancel;
    }
    /// <summary>
    /// 分解成功
    /// </summary>
    /// <param name="list"></param>
    /// <param name="gold"></param>
    public void ResolveEquipmentOKCallBack(string[] list, int gold)
    {
        // Shows the gold gained, updates the count, destroys this screen and then calls
        // InstanceUIObj on the bag equipment container.
        string str = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_165) + gold.ToString() + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_166);
        GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, str);
        GameUI_Con_Other_Confirm.Ins.InstanceUIObj();

        nowCount.text = GameEquipment.Instance.dic.Keys.Count + "/" + GameEquipment.Instance.nowOpenCount.ToString();
        Destroy(this.gameObject);
        GameUI_Con_Bag_Equipment.Ins.InstanceUIObj();
    }
    /// <summary>
    /// 分解失败
    /// </summary>
    /// <param name="type"></param>
    public void ResolveEquipmentErrorCallBack(GameErrorType type)
    {

    }
    private void Cancel()
    {
        GameUI_Confirm.Ins.clickConfirmCallBack -= Resolve;
        GameUI_Confirm.Ins.clickCancelCallBack -= Cancel;
    }
    /// <summary>
    /// 装备合成
    /// </summary>
    /// <param name="equipmentId"></param>
    public void EquipmentAsembly(string equipmentId)
    {
        GameEquipment.Instance.AssemblyEquipment(equipmentId);
    }
    /// <summary>
    /// 装备合成成功
    /// </summary>
    /// <param name="chipId"></param>
    public void EquipmentAsemblyOKCallBack(string chipId)
    {
        // Assembly turns chips into equipment, so the count is recomputed and the chip list is
        // rebuilt.
        nowCount.text = GameEquipment.Instance.dic.Keys.Count + "/" + GameEquipment.Instance.nowOpenCount.ToString();
        equipmentChipManager.Init();
    }
    /// <summary>
    /// 装备合成失败
    /// </summary>
    public void EquipmentAsemblyErrorCallBack()
    {

    }
    /// <summary>
    /// 点击装备格子
    /// </summary>
    /// <param name="obj"></param>
    public void ClickOne(GameObject obj)
    {
        // The sell button is shown only while at least one item is selected.
        equipCtrlManager.ClickEquipmentCtrl(obj);
        if (equipCtrlManager.chooseList.Count > 0)
        {
            btn_sell.SetActive(true);
        }
        else
        {
            btn_sell.SetActive(false);
        }
    }
    /// <summary>
    /// 点击分解
    /// </summary>
    public void ClickResolve()
    {
        ResolveEquipment();
    }
    /// <summary>
    /// 查看详细
    /// </summary>
    /// <param name="obj"></param>
    public void ClickDetail(GameObject obj)
    {
        // The clicked object's grandparent holds the equipment slot; its id is kept so the slot
        // can be refreshed later.
        GameUI_Ctrl_Equipment one = obj.transform.parent.parent.GetComponent<GameUI_Ctrl_Equipment>();
        nowEquipmentId = one.equipmentId;

        // The static settings are written before InstanceUIObj, which uses them when it creates
        // the detail view.
        GameUI_Con_Detail_Equipment.equipmentId = one.equipmentId;
        GameUI_Con_Detail_Equipment.needShowChange = false;
        GameUI_Con_Detail_Equipment.needShowUpgrade = true;
        GameUI_Con_Detail_Equipment.Ins.InstanceUIObj();

        // Subscribed after InstanceUIObj, so GameUI_Detail_Equipment.Ins has to exist by then.
        GameUI_Detail_Equipment.Ins.closeEquipDetailCallBack += CloseEquipDetailCallBack;
        GameUI_Detail_Equipment.Ins.equipUpgradeOverCallBack += UpgradeEquipOverCallBack;
        GameUI_Detail_Equipment.Ins.detailToEquipUpgradeCallBack += DetailToUpgradeEquipCallBack;
    }

    public void UpdateEquipment()
    {
        foreach (GameUI_Ctrl_Equipment ctrl in equipCtrlManager.equips)
        {
            if (ctrl.equipmentId.Equals(nowEquipmentId))
            {
                ctrl.Init();
            }
        }
    }
    /// <summary>
    /// Closing the detail view removes all three subscriptions and shows this screen again.
    /// </summary>
    private void CloseEquipDetailCallBack()
    {
        GameUI_Detail_Equipment.Ins.closeEquipDetailCallBack -= CloseEquipDetailCallBack;
        GameUI_Detail_Equipment.Ins.equipUpgradeOverCallBack -= UpgradeEquipOverCallBack;
        GameUI_Detail_Equipment.Ins.detailToEquipUpgradeCallBack -= DetailToUpgradeEquipCallBack;
        AppearUI();
    }
    private void UpgradeEquipOverCallBack()
    {
        GameUI_Detail_Equipment.Ins.closeEquipDetailCallBack -= CloseEquipDetailCallBack;
        GameUI_Detail_Equipment.Ins.equipUpgradeOverCallBack -= UpgradeEquipOverCallBack;
        GameUI_Detail_Equipment.Ins.detailToEquipUpgradeCallBack -= DetailToUpgradeEquipCallBack;
        AppearUI();
        foreach (GameUI_Ctrl_Equipment ctrl in equipCtrlManager.equips)
        {
            if (ctrl.equipmentId.Equals(nowEquipmentId))
            {
                ctrl.Init();
            }
        }
    }
    /// <summary>
    /// Keeps the subscriptions, so a later close or upgrade-over event brings this screen back.
    /// </summary>
    private void DetailToUpgradeEquipCallBack()
    {
        HideUI();
    }
    /// <summary>
    /// 选中第一个
    /// </summary>
    public void ChooseFirstEquipment()
    {
        // There has to be at least one equipment slot.
        equipCtrlManager.equips[0].AddTag();
    }
    public void ChooseFirstEquipmentChip()
    {

    }

    /// <summary>
    /// 按品质分解
    /// </summary>
    public void OpenChooseTag()
    {
        chooseTag.gameObject.SetActive(true);
        chooseTag.Init();
    }
    public void CloseChooseTag()
    {
        chooseTag.gameObject.SetActive(false);
    }
    /// <summary>
    /// 提交分解请求
    /// </summary>
    public void SellQualityEquipmehts()
    {
        List<QuType> list = new List<QuType>();
        // Collects the qualities of every chosen tag. A false result from GameEquipment shows a
        // notice, and the chooser closes in every case.
        foreach (GameUI_Ctrl_ChooseTag tag in chooseTag.tags)
        {
            if (tag.BeChoose)
            {
                list.Add(tag.quailty);
            }
        }
        if (list.Count > 0)
        {
            if (!GameEquipment.Instance.GameResolveQualityEquipments(list))
            {
                string str = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_167);
                GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, str);
                GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            }
        }
        CloseChooseTag();
    }
}
