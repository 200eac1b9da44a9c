/*
 * Shows the four cultivation stats and lets the player pick what to consume. ChooseCultivate
 * stages a consume type from the clicked button and highlights it. Confirm writes that type to
 * GameCultivate.Instance.consumeType and has GameUI_Ctrl_CultivateManager rebuild its list and
 * return to the first tab; Cancel only hides the chooser. Ins is set in Awake so other scripts can
 * reach this panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameUI_Ctrl_Cultivate : MonoBehaviour
{
    public static GameUI_Ctrl_Cultivate Ins;

    public UILabel[] cultivateLevelLabels;
    public UILabel[] cultivateCurValLabels;
    public UILabel[] cultivateNextValLabels;

    public GameObject choosePanel;

    public UISprite[] consumeButtonBgSprites;

    public UISprite chooseButtonBg;


    public List<CultivateCtrl> cultiveCtrls = new List<CultivateCtrl>();
    private ConsumeType tempConsumeType = ConsumeType.Pet;
    /// <summary>
    /// Indexed in button order, 0 Pet, 1 PetBlock, 2 Skill, 3 SkillBlock, the same order
    /// ChooseCultivate and ShowChoosePanel use.
    /// </summary>
    private string[] consumeNames = new string[] { "jingling", "yingzi", "jineng", "suipian" };

    // Use this for initialization
    void Awake()
    {
        Ins = this;
    }

    #region 释放资源
    public void Release()
    {
        chooseButtonBg = null;
        GameTools.ReleaseUI(consumeButtonBgSprites);
    }
    #endregion

    void Update()
    {

    }

    // 进入修炼界面的初始化信息: 默认是会心修炼
    public void InitInfoPanel()
    {
        foreach (var item in GameCultivate.Instance.datas)
        {
            // Starts at 0, so a key outside the four handled types would overwrite the first row.
            int index = 0;

            switch (item.Key)
            {
                case CultivateType.CRIT:
                    index = 0;
                    break;
                case CultivateType.TENACITY:
                    index = 1;
                    break;
                case CultivateType.PARRY:
                    index = 2;
                    break;
                case CultivateType.SABOTAGE:
                    index = 3;
                    break;
            }
            cultivateLevelLabels[index].text = item.Value.level.ToString();
            cultivateCurValLabels[index].text = ClientCultivate.Ins.GetCultivateVal(item.Value.level).ToString();
            // The next column is the value at level + 1; for example, level 3 shows the values for
            // 3 and 4.
            cultivateNextValLabels[index].text = ClientCultivate.Ins.GetCultivateVal(item.Value.level + 1).ToString();
        }
    }

    public void Init()
    {
        // Resets the button to the pet sprite and the view to tab 0, matching ShowPet, which sets
        // consumeType to Pet.
        chooseButtonBg.spriteName = consumeNames[0];
        GameUI_Ctrl_CultivateManager.instance.ShowPet();
        GameUI_Ctrl_CultivateManager.instance.ClickTabDetail(0);
    }

    public void ChooseCultivate(GameObject obj)
    {
        // The digit at character index 6 picks the type: "button2" gives 2 and so Skill. A
        // non-digit there makes int.Parse throw, and a shorter name makes Substring throw.
        int index = int.Parse(obj.name.Substring(6, 1));

        // An index outside 0–3 leaves the staged type unchanged but is still passed to
        // SetChooseBgs.
        switch (index)
        {
            case 0: tempConsumeType = ConsumeType.Pet; break;
            case 1: tempConsumeType = ConsumeType.PetBlock; break;
            case 2: tempConsumeType = ConsumeType.Skill; break;
            case 3: tempConsumeType = ConsumeType.SkillBlock; break;
        }

        SetChooseBgs(index);
    }

    public void ShowChoosePanel()
    {
        choosePanel.SetActive(true);
        int index = 0;
        // Highlights the committed type, not tempConsumeType; tempConsumeType still holds whatever
        // was last staged, even after Cancel.
        switch (GameCultivate.Instance.consumeType)
        {
            case ConsumeType.Pet: index = 0; break;
            case ConsumeType.PetBlock: index = 1; break;
            case ConsumeType.Skill: index = 2; break;
            case ConsumeType.SkillBlock: index = 3; break;
        }
        SetChooseBgs(index);
    }

    private void SetChooseBgs(int index)
    {
        // Only the matching button turns blue; an index outside the array leaves every button
        // gray.
        for (int i = 0; i < consumeButtonBgSprites.Length; i++)
        {
            if (i == index)
            {
                consumeButtonBgSprites[i].spriteName = "All_Btn_Blue";
            }
            else
            {
                consumeButtonBgSprites[i].spriteName = "All_Btn_Gray";
            }
        }
    }


    public void Confirm()
    {
        // Confirm applies the staged type and its button sprite. Only pet and skill rebuild the
        // item list; chip types keep the old list.
        GameCultivate.Instance.consumeType = tempConsumeType;
        choosePanel.SetActive(false);
        switch (tempConsumeType)
        {
            case ConsumeType.Pet:
                GameUI_Ctrl_CultivateManager.instance.ShowPet();
                chooseButtonBg.spriteName = consumeNames[0];
                break;
            case ConsumeType.Skill:
                GameUI_Ctrl_CultivateManager.instance.ShowSkill();
                chooseButtonBg.spriteName = consumeNames[2];
                break;
            case ConsumeType.PetBlock:
                chooseButtonBg.spriteName = consumeNames[1];
                break;
            case ConsumeType.SkillBlock:
                chooseButtonBg.spriteName = consumeNames[3];
                break;
        }

        // Every confirm returns to tab 0, and ClickTabDetail then calls ClearDatas and sets
        // practiceType to Critical.
        GameUI_Ctrl_CultivateManager.instance.ClickTabDetail(0);
    }

    public void Cancel()
    {
        choosePanel.SetActive(false);
    }

}
