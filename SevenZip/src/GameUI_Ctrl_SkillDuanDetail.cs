/*
 * Fills a popup listing where a material can be obtained. Init shows the panel and sets the
 * material icon and name. It then shows either one fixed entry (index 0) or one
 * GameUI_Ctrl_SkillDuanItem per comma-separated mission id, each built into a MissionCtrl with its
 * cleared state. ClickClose hides the panel.
 */
using UnityEngine;

public class GameUI_Ctrl_SkillDuanDetail : MonoBehaviour {
    public GameUI_Ctrl_SkillDuanItem[] items;
    public UISprite materialSprite;
    public UILabel materialNameLabel;

	void Start () 
    {
	
	}
	
	void Update () {
	
	}

    public void Init(int index, string id, string materialName, string materialSpriteName)
    {
        gameObject.SetActive(true);
        materialSprite.spriteName = materialSpriteName;
        materialNameLabel.text = materialName;
        if (index == 0)//2015/5/19 负面镜像，不再走挑战任务了
        {
            // Only slot 1 is shown, with fixed English text and a replaced material name. Its
            // collider is disabled, and item Init is not called, so its MissionCtrl is not
            // replaced.
            for (int i = 0; i < items.Length; i++)
            {
                GameUI_Ctrl_SkillDuanItem item = items[i];
                if (i == 1)
                {
                    item.gameObject.SetActive(true);
                    item.numLabel.text = item.GetText("Team Rocket Challenge", false);
                    materialNameLabel.text = "Massive Phase-up Elixir";
                    item.numLabel.gameObject.SetActive(true);
                    item.nameLabel.gameObject.SetActive(false);
                    item.myCollider.enabled = false;
                }
                else
                {
                    item.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            // Example: id "a,b" with three items shows items 0 and 1 and hides item 2. Ids beyond
            // items.Length are ignored.
            string[] missions = id.Split(',');

            for (int i = 0; i < items.Length; i++)
            {
                GameUI_Ctrl_SkillDuanItem item =items[i];
                if (i < missions.Length)
                {
                    item.gameObject.SetActive(true);
                    string eachId = missions[i];
                    ClientFieldInfo fInfo = ClientBattleData.Instance.GetClientFieldCtrl(eachId);
                    MissionCtrl ctrl = new MissionCtrl();
                    ctrl.index = index;
                    ctrl.missionFullId = eachId;
                    ctrl.missionId = fInfo.id;
                    ctrl.missionName = fInfo.fieldName;
                    // A mission counts as open once its battle has been cleared.
                    ctrl.isOpen = GameBattles.Instance.BattleWasClear(eachId);
                    item.Init(ctrl);
                }
                else
                {
                    item.gameObject.SetActive(false);
                }
            }
        }
    }

    public void ClickClose()
    {
        gameObject.SetActive(false);
    }
}
