/*
 * Shows one gold battle entry with either an enter button, or a greyed button plus an unlock hint,
 * depending on the stars earned on the stage named in opencon.
 */
using UnityEngine;

public class GameUI_Ctrl_GoldBattle : MonoBehaviour {


	
	
	public UILabel label_Name;
	
	public UILabel label_OpenCon;
	
	public GameObject bt_Enter;
	
	public GameObject bt_Enter_Hui;

    public int index;

    //==========================

    private string stageId;

    public void Init(ClientGoldBattleCtrl ctrl)
    {
        this.stageId = ctrl.eliteBattleId;
        // opencon is read as a field id before its first underscore. For example, "3_5" yields
        // field "3", and the full "3_5" is passed as the stage to check.
        string fieldId = ctrl.opencon.Split('_')[0];
        label_Name.text = ctrl.name;
        // Any star on that stage unlocks the entry; zero stars keep it locked.
        if (ServerBattle.Instance.GetFieldStar(fieldId,ctrl.opencon) > 0)
        {
            bt_Enter.SetActive(true);
            bt_Enter_Hui.SetActive(false);
            label_OpenCon.gameObject.SetActive(false);

        }
        else
        {
            bt_Enter.SetActive(false);
            bt_Enter_Hui.SetActive(true);
            label_OpenCon.gameObject.SetActive(true);
            string openLevel = ClientBattleData.Instance.GetClientBattleCtrl(fieldId).battleName;
            // The hint fills the language entry's format placeholder with the battle name of the
            // field.
            label_OpenCon.text = string.Format( ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10027), openLevel);
        }



    }

    private void ClickEnterGoldBattle()
    {
        // Sends the id stored by Init, so this only works after Init has run.
        GameUI_GoldBattle.Ins.EnterGoldBattle(this.stageId);
    }



}
