/*
 * Shows the cost of one training option, chosen by the check box object's name, and toggles its
 * tag sprite. Init must run before Clear, which nulls both references.
 */
using UnityEngine;

public class GameUI_Ctrl_TrainCheckBox : MonoBehaviour{
    public UISprite tag;
    public UILabel count;
    public void Clear() 
    {
        tag = null;
        count = null;
    }

    public void Init() 
    {
        int level;
        // Object 3 reads train1Count and the petTrain_4 costs, and object 2 reads train2Count and
        // the petTrain_3 costs. Any other name except 0 leaves the text unchanged.
        if (this.gameObject.name.Equals("3"))
        {
            level = GameCards.Instance.train1Count;
            // Counts 0 to 2 pick the matching cost, and any other count uses the fourth. For
            // example, train1Count 1 shows X followed by petTrain_4_Count2.
            switch (level) 
            {
                case 0:
                    count.text = "X" + ClientBaseConfig.Instance.data.petTrain_4_Count1;
                    break;
                case 1:
                    count.text = "X" + ClientBaseConfig.Instance.data.petTrain_4_Count2;
                    break;
                case 2:
                    count.text = "X" + ClientBaseConfig.Instance.data.petTrain_4_Count3;
                    break;
                default:
                    count.text = "X" + ClientBaseConfig.Instance.data.petTrain_4_Count4;
                    break;
            }
        }
        else if (this.gameObject.name.Equals("2"))
        {
            level = GameCards.Instance.train2Count;
            switch (level) 
            {
                case 0:
                    count.text = "X" + ClientBaseConfig.Instance.data.petTrain_3_Count1;
                    break;
                case 1:
                    count.text = "X" + ClientBaseConfig.Instance.data.petTrain_3_Count2;
                    break;
                case 2:
                    count.text = "X" + ClientBaseConfig.Instance.data.petTrain_3_Count3;
                    break;
                default:
                    count.text = "X" + ClientBaseConfig.Instance.data.petTrain_3_Count4;
                    break;
            }
        }
        else if (this.gameObject.name.Equals("0"))
        {
            // Object 0 shows the price for the player's current level.
            count.text = "X" + ClientTrpData.Instance.GetTrpPrices(GamePlayer.Instance.data.playerLevel);
        }
    }

    public void HideTag()
    {
        tag.enabled = false;
    }

    public void AppearTag()
    {
        tag.enabled = true;
    }

}
