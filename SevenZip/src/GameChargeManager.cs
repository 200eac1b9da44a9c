/*
 * Opens a charge screen on behalf of another screen and reacts when that screen closes.
 * TurnToCharge stores which screen asked (uiType) and a tab selector (specifiedParam). It then
 * opens either the charge dialog or the main charge panel and subscribes matching handlers on
 * GameUI_CallBack.Instance. Each handler first unsubscribes itself, so a subscription lasts for
 * one opening only. Closing the panel can reopen the mall on a chosen tab, while OK on the dialog
 * closes the mall or the activity screens.
 */
using UnityEngine;

public class GameChargeManager : MonoBehaviour
{
    public static GameChargeManager Ins;

    public GameUIType uiType;

    public int specifiedParam;
    private void Awake()
    {
        // Ins is overwritten on every Awake, so the most recently awakened instance is the one
        // other code reaches.
        Ins = this;

    }
    public void RegisterChargePanelCloseCallBack()
    {
        GameUI_CallBack.Instance.gameChargePanelCloseCallback += Ins_gameChargePanelCloseCallback;
    }

    void Ins_gameChargePanelCloseCallback()
    {
        GameUI_CallBack.Instance.gameChargePanelCloseCallback -= Ins_gameChargePanelCloseCallback;

        switch (uiType)
        {
            case GameUIType.MainMenu_Mall:
                {
                    // specifiedParam 0, 1, 2 and 3 pick the Pet, SkillOnce, DaoJu and LiBao tabs.
                    // Any other value leaves the mall's earlier open type in place, but the mall
                    // UI is still built below.
                    if(specifiedParam == 0)
                    {
                        GameUI_Con_Mall.Ins.SetOpenType(GachaEffectType.Pet);
                    }
                    else if(specifiedParam == 1)
                    {
                        GameUI_Con_Mall.Ins.SetOpenType(GachaEffectType.SkillOnce);
                    }
                    else if (specifiedParam == 2)
                    {
                        GameUI_Con_Mall.Ins.SetOpenType(GachaEffectType.DaoJu);
                    }
                    else if (specifiedParam == 3)
                    {
                        GameUI_Con_Mall.Ins.SetOpenType(GachaEffectType.LiBao);
                    }
                    GameUI_Con_Mall.Ins.InstanceUIObj();
                }
                break;
        }

        // Only the panel path clears uiType; the dialog handlers leave it as it was.
        uiType = GameUIType.NONE;
    }


    public void RegisterChargeDialogCallBack()
    {
        GameUI_CallBack.Instance.gameChargeDialogCloseCallBack += Ins_gameChargeDialogCloseCallBack;
        GameUI_CallBack.Instance.gameChargeDialogOkCallBack += Ins_gameChargeDialogOkCallBack;
    }

    void Ins_gameChargeDialogOkCallBack()
    {
        // Both dialog subscriptions are dropped together, so whichever of OK or close fires first
        // ends the pair.
        GameUI_CallBack.Instance.gameChargeDialogCloseCallBack -= Ins_gameChargeDialogCloseCallBack;
        GameUI_CallBack.Instance.gameChargeDialogOkCallBack -= Ins_gameChargeDialogOkCallBack;

        switch (uiType)
        {
            case GameUIType.MainMenu_Mall:
                {
                    GameUI_Mall.instance.CloseUI(GameUIType.NONE);
                }
                break;
		// For the activity pay card, every UI is closed first, then the activity panel if one
		// exists.
		case GameUIType.Game_Activity_PayCard:
		{
			GameUI_MainManager.CloseAllUI();
			if (GameUI_TotalHuoDong.Ins!=null)
			{
				GameUI_TotalHuoDong.Ins.Close();
			}	
		}
			break;
        }
    }





    /// <summary>
    /// Close only unsubscribes and does not navigate anywhere.
    /// </summary>
    void Ins_gameChargeDialogCloseCallBack()
    {
        GameUI_CallBack.Instance.gameChargeDialogCloseCallBack -= Ins_gameChargeDialogCloseCallBack;
        GameUI_CallBack.Instance.gameChargeDialogOkCallBack -= Ins_gameChargeDialogOkCallBack;
    }




    //chargeType:chargeDialog OR  Mallchager
    public void TurnToCharge(ChargeType chargeType, GameUIType uiType, int specifiedParam)
    {
        // These are stored before any UI opens because the close and OK handlers read them later.
        this.uiType = uiType;
        this.specifiedParam = specifiedParam;

        switch (chargeType)
        {
            case ChargeType.Dialog:
                {
                    // The UI object is created before the handlers are registered.
                    Game_Con_ChargeDialog.Ins.InstanceUIObj();
                    RegisterChargeDialogCallBack();
                }
                break;
            case ChargeType.MainPanel:
                {
                    Game_Con_Charge.Ins.InstanceUIObj();
                    RegisterChargePanelCloseCallBack();
                }
                break;
        }
    }



}
