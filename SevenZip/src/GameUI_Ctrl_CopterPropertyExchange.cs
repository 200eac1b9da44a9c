/*
 * Property exchange panel for the tower. Init shows the three additional property values and each
 * one's energy cost from ClientCopter. It also shows the tower's totals, top floor, score and
 * remaining energy, and darkens every option the current energy cannot pay for.
 * CostEnergyToAddAttribute hides the panel and passes the chosen option to GameCopter.AddProperty.
 */
using UnityEngine;

public class GameUI_Ctrl_CopterPropertyExchange : MonoBehaviour
{
    public UILabel strengthAddValLabel;
    public UILabel intelliAddValLabel;
    public UILabel skillAddValLabel;

    public UILabel strengthCostValLabel;
    public UILabel intelliCostValLabel;
    public UILabel skillCostValLabel;

    public UILabel strengthTotalAddValLabel;
    public UILabel intelliTotalAddValLabel;
    public UILabel skillTotalAddValLabel;

    public UILabel todayTopLayerLabel;
    public UILabel scoreLabel;
    public UILabel leftEnergyLabel;

    public GameObject[] blackObjs;

    private void Start()
    {
    }

    public void Release()
    {
        GameTools.ReleaseUI(blackObjs);
    }

    private void Update()
    {
    }

    public void Init()
    {
        // Indexes 0, 1 and 2 stand for strength, intelligence and skill throughout, matching the
        // label names and the blackObjs order.
        int[] addProperty = GameCopter.Instance.tower.additionalProperties;
        strengthAddValLabel.text = addProperty[0].ToString();
        intelliAddValLabel.text = addProperty[1].ToString();
        skillAddValLabel.text = addProperty[2].ToString();

        // Each cost is shown between two localized strings.
        strengthCostValLabel.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10167) + ClientCopter.Instance
            .GetCostEnergyToExchangeProperty(addProperty[0]) + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10168);
        intelliCostValLabel.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10167) + ClientCopter.Instance
            .GetCostEnergyToExchangeProperty(addProperty[1]) + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10168);
        skillCostValLabel.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10167) + ClientCopter.Instance
            .GetCostEnergyToExchangeProperty(addProperty[2]) + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10168);

        for (int i = 0; i < 3; i++)
        {
            // An option is darkened only when energy is strictly below its cost. With energy 20
            // and cost 20, the option stays usable.
            if (GameCopter.Instance.tower.energy < ClientCopter.Instance.GetCostEnergyToExchangeProperty(addProperty[i]))
            {
                blackObjs[i].SetActive(true);
            }
            else
            {
                blackObjs[i].SetActive(false);
            }
        }


        strengthTotalAddValLabel.text = GameCopter.Instance.tower.strength.ToString();
        intelliTotalAddValLabel.text = GameCopter.Instance.tower.intelligence.ToString();
        skillTotalAddValLabel.text = GameCopter.Instance.tower.artifice.ToString();

        todayTopLayerLabel.text = GameCopter.Instance.tower.maxFloor.ToString();
        scoreLabel.text = GameCopter.Instance.tower.point.ToString();
        leftEnergyLabel.text = GameCopter.Instance.tower.energy.ToString();
    }

    public void CostEnergyToAddAttribute(GameObject obj)
    {
        // The button object's name must be the integer value of the EnhanceType, because a
        // non-numeric name throws FormatException.
        int index = int.Parse(obj.name);
        gameObject.SetActive(false);
        GameCopter.Instance.AddProperty((EnhanceType)index, true);
    }
}
