/*
 * Hides its game object once the level-15 level-up reward has been claimed. It checks stored state
 * at Start, then listens for the server's level-up reward callback.
 */
using System.Collections.Generic;
using UnityEngine;

public class DisAppearWithLevel : MonoBehaviour
{
	private void Start()
	{
		foreach (GameLevelUpCtrl data in GameLevelUp.Instance.datas)
		{
			if (data.level == 15 && data.haveGot)
			{
				base.gameObject.SetActive(false);
			}
		}
		ServerLevelUp.Instance.serverGetLevelUpPricesOKCallBack += LevelUpCallBack;
	}

	private void LevelUpCallBack(int level, List<GameDropCtrl> ctrls)
	{
		if (level == 15)
		{
			base.gameObject.SetActive(false);
		}
	}
}
