/*
 * Holds one mission entry of the material popup. Init colours the entry's id and name by cleared
 * state and enables the collider only for cleared missions. OnClick opens either the
 * GameUI_Con_GodMain UI or the mission's drop battle, then closes the skill panel.
 */
using UnityEngine;

public class MissionCtrl
{
    public string missionId;//数字Id 用于显示
    public string missionFullId;//字符型Id
    public string missionName;
    public bool isOpen;
    public int index;
}

public class GameUI_Ctrl_SkillDuanItem : MonoBehaviour {
    public UILabel nameLabel;
    public UILabel numLabel;
    public BoxCollider myCollider;

    private MissionCtrl missionCtrl;
    private int index;

	void Start ()
    {
	
	}
	
	void Update () {
	
	}

    public void Init(MissionCtrl ctrl)
    {
        missionCtrl = ctrl;

        if (ctrl.isOpen) myCollider.enabled = true;
        else myCollider.enabled = false;

        numLabel.text = GetText(ctrl.missionId, ctrl.isOpen);
        nameLabel.text = GetText(ctrl.missionName, ctrl.isOpen);
        numLabel.gameObject.SetActive(true);
        nameLabel.gameObject.SetActive(true);
        index = ctrl.index;
    }

    public void OnClick()
    {
        // A row never given a MissionCtrl, or one built with index 0, takes this first branch.
        if (missionCtrl == null || missionCtrl.index == 0
            ) {
            GameUI_Con_GodMain.Ins.InstanceUIObj();
        }
        else
        {
            GameUI_MainManager.uiManager.GoToDropBattle(missionCtrl.missionFullId);
        }
        GameUI_SkillDuan.Ins.CloseUI(GameUIType.NONE);
      
    }

    public string GetText(string content, bool isOpen)
    {
        // Wraps the text in NGUI colour tags: green when open, red otherwise, with [-] ending the
        // colour.
        if (isOpen) return "[00ff00]" + content + "[-]";
        else return "[ff0000]" + content + "[-]";
    }
}
