/*
 * Runs the upgrade panel for the equipment in the static equipmentId. The shown details come from
 * the qiangHua component, which Init points at that id and reloads. Awake subscribes to
 * GameEquipment's upgrade, demote and auto-demote results, and OpenUI reinitialises when the panel
 * is shown again. Upgrade requests are refused with a notice when the equipment level reaches
 * twice the player level. Each result handler reloads qiangHua, and an upgrade also plays the
 * success effect and then the level-up effect. Closing fires the close event, unsubscribes and
 * destroys the panel.
 */
using UnityEngine;

public class GameUI_GameEquipmentUpdrate : GameUI
{
    public delegate void CloseEquipmentUpgradeCallBack();
    /// 背包界面刷新回调
    public event CloseEquipmentUpgradeCallBack closeEquipmentUpgradeCallBack;

    /// <summary>
    /// Awake reads this through Init, so it must be set before the panel object is created.
    /// </summary>
    public static string equipmentId;
    public static GameUI_GameEquipmentUpdrate Ins;

    public GameUI_UpgradeEff success;
    public GameUI_UpgradeEff levelUp;
    public GameUI_UpgradeEff failed;


    void Awake()
    {
        Ins = this;
        InitCallBack();

        Init();

        PlayerUIAnimation();


    }

    public override void OpenUI(GameUIType _type)
    {
        base.OpenUI(_type);


        Init();
        PlayerUIAnimation();

    }

    public override void CloseUI(GameUIType type)
    {
        base.CloseUI(type);
        Close();

    }
    void Close()
    {
        if (closeEquipmentUpgradeCallBack != null)
            closeEquipmentUpgradeCallBack();

        UnitCallBack();

        Destroy(gameObject);
    }

    public override void Init()
    {
        // qiangHua's fields are set before its Init, which reads them.
        qiangHua.first = true;
        qiangHua.equipmentId = equipmentId;
        qiangHua.Init();
    }

    public override void InitCallBack()
    {
        GameEquipment.Instance.gameUpdateEquipOKCallBack += UpdradeOKCallBack;
        GameEquipment.Instance.gameDemoteEquipmentOKCallBack += DownOKCallBack;
        GameEquipment.Instance.gameAutoDemoteEquipmentOKCallBack += AutoDownCallBack;
    }

    public override void UnitCallBack()
    {
        GameEquipment.Instance.gameUpdateEquipOKCallBack -= UpdradeOKCallBack;
        GameEquipment.Instance.gameDemoteEquipmentOKCallBack -= DownOKCallBack;
        GameEquipment.Instance.gameAutoDemoteEquipmentOKCallBack -= AutoDownCallBack;
    }

    public void ClickUp()
    {
        // Level cap, e.g. at player level 20 an equipment of level 40 or more is refused with a
        // notice.
        if (GameEquipment.Instance.dic[qiangHua.equipmentId].level >= GamePlayer.Instance.data.playerLevel * 2)
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_168));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
        }
        else
        {
            GameEquipment.Instance.UpgradeEquipment(qiangHua.equipmentId, true);
        }

    }
    public void ClickAutoUp()
    {
        if (GameEquipment.Instance.dic[qiangHua.equipmentId].level >= GamePlayer.Instance.data.playerLevel * 2)
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_168));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
        }
        else
            GameEquipment.Instance.UpgradeEquipmentAuto(qiangHua.equipmentId);
        
    }
    /// <summary>
    /// val is shown as the count label. The level-up effect follows 0.3 seconds after the success
    /// effect.
    /// </summary>
    private void UpdradeOKCallBack(int val)
    {
        qiangHua.Init();
        success.gameObject.SetActive(true);
        success.Play();
        hide.SetActive(true);
        levelUpCount.text = val.ToString();

        // Invoke finds the method by its name string, so renaming ShowLevelUp needs this string
        // changed too.
        Invoke("ShowLevelUp", 0.3f);
    }
    void ShowLevelUp()
    {
        levelUp.gameObject.SetActive(true);
        levelUp.Play();
    }
    public UILabel levelUpCount;
    public GameObject hide;

    public GameUI_Ctrl_EquipmentQiangHua qiangHua;

    public bool checkGem;


    public UIButtonMessage back;


    public GameUI_Ctrl_EquipmentUpgrateEff eff;

    /// <summary>
    /// Hides the success and failed effects and the hide overlay, but leaves levelUp as it is.
    /// </summary>
    public void CloseResult()
    {
        

        success.gameObject.SetActive(false);
        failed.gameObject.SetActive(false);
        hide.SetActive(false);
    }

    public void ClickDown()
    {
        GameEquipment.Instance.DemoteEquipment(qiangHua.equipmentId);

    }
    public void ClickAutoDown()
    {
        GameEquipment.Instance.AutoDemoteEquipment(qiangHua.equipmentId);
    }
    private void DownOKCallBack()
    {
        GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_169));
        GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
        qiangHua.Init();
    }
    private void AutoDownCallBack(int addMoney)
    {
        // The notice places the amount between two language texts.
        GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW,ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_170)+ addMoney.ToString() + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_166));
        GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
        qiangHua.Init();
    }


    public void ClickClose()
    {

        // Open team and equipment panels are refreshed before this panel is destroyed.
        if (GameUI_GameZhengRong.Ins != null)
        {
            GameUI_GameZhengRong.Ins.UpdateEquipment();
        }

        if (GameUI_GameEquipment.Ins != null)
        {
           
            GameUI_GameEquipment.Ins.UpdateEquipment();
        }

        CloseUI(GameUIType.NONE);
    }
}
