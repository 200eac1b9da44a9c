/*
 * Start derives both sprite names from battleId. SetStar scales the stars transform by the lowest
 * star count over the battle's fields and shows the award box when an award can be claimed.
 * SetBGHide greys the button out instead.
 */
using UnityEngine;

//战役地图上的单个ui按钮，里面装着战役的名称，图片，星星评价
public class GameUI_Ctrl_BattleList : MonoBehaviour {

    public string battleId;
    public UISprite sprite_Bg;
    public UISprite sprite_Font;
	public Transform stars;
    public GameObject box;
	// Use this for initialization
	void Start () {
        // battleId must be set before Start runs, e.g. "BG_" + battleId and "Font_" + battleId.
        sprite_Bg.spriteName = "BG_" + battleId;
        sprite_Bg.MakePixelPerfect();
        sprite_Font.spriteName = "Font_" + battleId;
        sprite_Font.MakePixelPerfect();
	}

    void OnDestroy()
    {
        sprite_Bg = null;
        sprite_Font = null;
        stars = null;
        box = null;
    }

   

	//隐藏界面
	public void SetBGHide()
	{
		sprite_Bg.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
		// Width 1 with height 38 is the same scale SetStar uses for zero stars.
		stars.localScale = new Vector3(1,38,1);
        box.SetActive(false);
	}

	//显示在通过后的星星颗数【0~3】
	public void SetStar()
	{
		//最低星星的数量反映了整个战役的评分
		ClientBattleCtrl temp = ClientBattleData.Instance.GetClientBattleCtrl(battleId);
		// Starting at 3 means a battle with no fields shows full stars. If no ClientBattleCtrl is
		// found, the stars keep their current scale.
		int lowestStar = 3;
		if(temp != null)
		{
			for(int i=0; i< temp.field.Length; i++)
			{
				int star = GameBattles.Instance.GetStar(temp.battleId, temp.field[i].fieldId);
                lowestStar = Mathf.Min(lowestStar, star);
			}

            // Each star adds 40 to the x scale, e.g. a lowest of 2 gives 80. A result of 0 is
            // replaced by 1.
            int widthscale = 40 * lowestStar;
            if (widthscale == 0)
            {
                widthscale = 1;
            }
            stars.localScale = new Vector3(widthscale, 38, 1);
		}
        
        if (GameBattles.Instance.BattleCanGetClearAward(battleId) || GameBattles.Instance.BattleCanGetFullStarAward(battleId))
        {
            box.SetActive(true);
        }
        else
        {
            box.SetActive(false);
        }			
	}

    /// <summary>
    /// Runs the same award-box check as the end of SetStar without touching the stars.
    /// </summary>
    public void ResetBoxOpen()
    {
        if (GameBattles.Instance.BattleCanGetClearAward(battleId) || GameBattles.Instance.BattleCanGetFullStarAward(battleId))
        {
            box.SetActive(true);
        }
        else
        {
            box.SetActive(false);
        }		
    }
}
