/*
 * Runs a code redemption panel. ClickGet sends the typed code, or shows a message when the field
 * is empty. The activity system's success event, attached in Awake, opens the item display for the
 * returned drops.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// CDK界面
/// </summary>
public class GameUI_CDK : GameUI
{
    public UIInput input;

    void Awake()
    {
        InitCallBack();
        base.PlayerUIAnimation();
    }

    public override void OpenUI(GameUIType _type)
    {
        base.OpenUI(_type);
    }

    public override void CloseUI(GameUIType type)
    {
        base.CloseUI(type);

        Close();
    }

    public override void InitCallBack()
    {
        GameActivities.Instance.gameGetCDKPricesOKCallBack += CDKGetCallBack;
    }

    public override void UnitCallBack()
    {
        GameActivities.Instance.gameGetCDKPricesOKCallBack -= CDKGetCallBack;
    }

    public void ClickClose()
    {
        Close();
    }

    /// <summary>
    /// ClickClose destroys the object directly, while CloseUI first runs the base close logic.
    /// </summary>
    private void Close()
    {
        Destroy(gameObject);
    }

    public void ClickGet()
    {
        // The emptiness check uses the raw label text; spaces are stripped only afterwards, when
        // the code is sent.
        if (input.label.text.Length == 0)
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_153));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
        }
        else
        {
            string temp = input.label.text.Replace(" ", string.Empty);
            GameActivities.Instance.SendCDK(temp);
        }
    }

    private void CDKGetCallBack(List<GetItemCtrl> drops)
    {
        GameUI_MainManager.uiManager.OpenGetItem(drops, transform);
    }
}
