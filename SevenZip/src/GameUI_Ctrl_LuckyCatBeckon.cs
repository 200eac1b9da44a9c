/*
 * Displays one lucky-cat beckon result: a gold amount, a gem amount and three bless lines.
 */
using UnityEngine;
public class GameUI_Ctrl_LuckyCatBeckon : MonoBehaviour 
{
	public UILabel gold;
	public UILabel gem;
	public UILabel[] blesses;

	public void Init(ServerCatBeckonCtrl beckon)
	{
		gold.text = beckon.gold.ToString();
		
		// Gem values of zero or below display as "0".
		if (beckon.gem > 0)
		{
			gem.text = beckon.gem.ToString();
		}
		else
		{
			gem.text = "0";
		}
		// Always writes exactly three lines, so blesses needs at least three labels. Missing or
		// unlit blesses show the LANG_208 text.
		for (int i = 0; i < 3;i++ )
		{
			string blessId = null;
			if(i < beckon.blessList.Count)
			{
				blessId = beckon.blessList[i];
				if (GameLuckyCat.Instance.IsLightOn(blessId))
				{
					blesses[i].text = ClientLuckyCat.Instance.GetBlessCtrl(blessId).desc;
				}
				else
				{
					blesses[i].text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_208);
				}
				

			}
			else
			{
				blesses[i].text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_208);
			}

		}
	}
	public void Close()
	{
		gameObject.SetActive(false);
	}
	
}
