/// <summary>
/// Lazily created singleton event hub: Instance makes one object on first access, and other code
/// attaches handlers to its public events with += and -=. Each public method raises one event with
/// its argument after checking that at least one handler is attached, so raising with no listeners
/// does nothing. Handlers run synchronously in subscription order, and an exception in one stops
/// the rest and reaches the caller. Method and event names do not always match: GameUIOpenOK raises
/// gameUIEnableCallBack, TurnToChargePanel raises gameChargeDialogOkCallBack and CloseChargeDialog
/// raises gameChargeDialogCloseCallBack.
/// </summary>
public class GameUI_CallBack{
	
	private static GameUI_CallBack instance = null;
	private GameUI_CallBack ()
	{
	}
	public static GameUI_CallBack Instance{
		get{
			if(instance == null)
			{
				instance = new GameUI_CallBack();
			}
			return instance;
		}
	}

	public delegate void LoadSceneOverCallBack(string loadName);
	public delegate void FinishTalkCallBack(string questId);
	public delegate void FinishNavCallBack(string navtaskid);
	public delegate void AddFriendUIRequestCallBack(int roldId);
	public delegate void FirstQuestAutoMoveCallBack();
	public delegate void LoadSceneAssetsOverCallBack();
	public delegate void NavOverCallBack(string questId);
	public delegate void OpenBattleCallBack(string battle);
	public delegate void OpenBattleAwardUICallBack();
	public delegate void CloseChoosePetCallBack(string questId);
	public delegate void OpenEnterCityBtCallBack();
	public delegate void ChooseFirstPetOKCallBack(string insId);
	public delegate void FinishMainQuestOKCallBack(string questId);
	public delegate void GameUIEnableCallBack();
	public delegate void GameUIZhengRongCheckPet(string InsId);
	public delegate void GameUIOpenCallBack();
	public delegate void OpenFightSceneOverCallBack();
	public delegate void FightComeBackCallBack();

	public delegate void GamePetPotentialCallBack();

	public delegate void SceneManagerCloseBoxOverCallBack();
	public delegate void CloseBoardCallBack();
	public delegate void GameChargePanelCloseCallback();
	public delegate void GameChargeDialogOkCallBack();
	public delegate void GameChargeDialogCancelCallBack();
	public delegate void GameChargeOkCallBack();
	public delegate void GameBuyItemCountDialogCloseCallBack();
	public delegate void GameBuyItemOkCallBack();
	public delegate void CityExploreMoveOverCallBack();
	public delegate void BagResolveOverCallBack();
	public delegate void GameUIHideCallBack();
	public delegate void GameUIAppearCallBack();
	public delegate void GameLogoutOkCallBack();
	public delegate void GetIosGuidCallBack(string guid);
	public delegate void SkillRotateOverCallBack();
	public delegate void CloseGameBagStoneCallBack();
	public delegate void ChooseGameBagStoneCallBack(GameStoneCtrl stone);
	public delegate void UpgradePanelCloseCallBack(StoneFromType type);
	public delegate void DetailStonePanelCloseCallBack();
	public delegate void AppStorePayOKCallBack();

	public event LoadSceneOverCallBack loadSceneOverCallBack;
	public event FinishTalkCallBack finishTalkCallBack;
	public event FinishNavCallBack finishNavCallBack;
	public event AddFriendUIRequestCallBack addFriendUIRequestCallBack;
	public event FirstQuestAutoMoveCallBack firstQuestAutoMoveCallBack;
	public event LoadSceneAssetsOverCallBack loadSceneAssetsOverCallBack;
	public event NavOverCallBack navOverCallBack;
	public event OpenBattleCallBack openBattleCallBack;
	public event OpenBattleAwardUICallBack openBattleAwardUICallBack;
	public event CloseChoosePetCallBack closeChoosePetCallBack;
	public event OpenEnterCityBtCallBack openEnterCityBtCallBack;
	public event ChooseFirstPetOKCallBack chooseFirstPetOKCallBack;
	public event FinishMainQuestOKCallBack finishMainQuestOKCallBack;
	public event GameUIEnableCallBack gameUIEnableCallBack;
	public event GameUIZhengRongCheckPet gameUIZhengRongCheckPet;
	public event GameUIOpenCallBack gameUIOpenCallBack;
	public event OpenFightSceneOverCallBack openFightSceneOverCallBack;
	public event FightComeBackCallBack fightComeBackCallBack;

	public event GamePetPotentialCallBack gamePetPotentialCallBack;


	public event SceneManagerCloseBoxOverCallBack sceneManagerCloseBoxOverCallBack;
	public event CloseBoardCallBack closeBoardCallBack;
	public event GameChargePanelCloseCallback gameChargePanelCloseCallback;
	public event GameChargeDialogOkCallBack gameChargeDialogOkCallBack;
	public event GameChargeDialogCancelCallBack gameChargeDialogCloseCallBack;
	public event GameChargeOkCallBack gameChargeOkCallBack;
	public event GameBuyItemCountDialogCloseCallBack gameBuyItemCountDialogCloseCallBack;
	public event GameBuyItemOkCallBack gameBuyItemOkCallBack;
	public event CityExploreMoveOverCallBack cityExploreMoveOverCallBack;
	public event BagResolveOverCallBack bagResolveOverCallBack;
	public event GameUIHideCallBack gameUIHideCallBack;
	public event GameUIAppearCallBack gameUIAppearCallBack;
	public event GameLogoutOkCallBack gameLogoutOkCallBack;
	public event GetIosGuidCallBack getIosGuidCallBack;
	public event SkillRotateOverCallBack skillRotateOverCallBack;
	public event CloseGameBagStoneCallBack closeGameBagStoneCallBack;
	public event ChooseGameBagStoneCallBack chooseGameBagStoneCallBack;
	public event UpgradePanelCloseCallBack upgradePanelCloseCallBack;
	public event DetailStonePanelCloseCallBack detailStonePanelCloseCallBack;
	public event AppStorePayOKCallBack appStorePayOKCallBack;

	public void LoadSceneOver(string loadName)
	{
		if(loadSceneOverCallBack!=null)
		{
			loadSceneOverCallBack(loadName);
		}
	}
	public void FinishDialuge(string questID)
	{
		if(finishTalkCallBack!=null)
		{
			finishTalkCallBack(questID);
		}
	}
	public void FinishCityNav(string TaskId)
	{
		if(finishNavCallBack!=null)
		{
			finishNavCallBack(TaskId);
		}
	}
	public void AddFriendRequest(int roldId)
	{
		if(addFriendUIRequestCallBack!=null)
		{
			addFriendUIRequestCallBack(roldId);
		}
	}
	public void FirstQuestAutoMove()
	{
		if(firstQuestAutoMoveCallBack!=null)
		{
			firstQuestAutoMoveCallBack();
		}
	}
	public void LoadSceneAssetsOver()
	{
		if(loadSceneAssetsOverCallBack!=null)
		{
			loadSceneAssetsOverCallBack();
		}
	}
	public void NavIsOver(string questId)
	{
		if(navOverCallBack!=null)
		{
			navOverCallBack(questId);
		}
	}
	public void OpenBattle(string battle)
	{
		if(openBattleCallBack!=null)
		{
			openBattleCallBack(battle);
		}
	}

	public void openBattleAwardUI()
	{
		if(openBattleAwardUICallBack!=null)
		{
			openBattleAwardUICallBack();
		}
	}

	public void CloseChoosePet(string questId)
	{
		if(closeChoosePetCallBack!=null)
		{
			closeChoosePetCallBack(questId);
		}
	}
	public void OpenEnterCityBy()
	{
		if(openEnterCityBtCallBack!=null)
		{
			openEnterCityBtCallBack();
		}
	}
	public void ChooseFirstPetOK(string insId)
	{
		if(chooseFirstPetOKCallBack!=null)
		{
			chooseFirstPetOKCallBack(insId);
		}
	}
	public void FinishMainQuest(string questId)
	{
		if(finishMainQuestOKCallBack!=null)
		{
			finishMainQuestOKCallBack(questId);
		}
	}
	public void GameUIOpenOK()
	{
		if(gameUIEnableCallBack != null)
		{
			gameUIEnableCallBack();
		}
	}
	public void ZhengRongSelectPet(string InsId)
	{
		if(gameUIZhengRongCheckPet!=null)
		{
			gameUIZhengRongCheckPet(InsId);
		}
	}

	public void GameUIOpen()
	{
		if(gameUIOpenCallBack!=null)
		{
			gameUIOpenCallBack();
		}
	}

	public void OpenFightSceneOver()
	{
		if(openFightSceneOverCallBack!=null)
		{
			openFightSceneOverCallBack();
		}
	}

	public void FightComeBack()
	{
		if(fightComeBackCallBack!=null)
		{
			fightComeBackCallBack();
		}
	}

	public void GamePetPotential()
	{
		if(gamePetPotentialCallBack!=null)
		{
			gamePetPotentialCallBack();
		}
	}
	
	public void SceneManagerCloseBoxOver()
	{
		if(sceneManagerCloseBoxOverCallBack!=null)
		{
			sceneManagerCloseBoxOverCallBack();
		}
	}
	public void CloseBoard()
	{
		if(closeBoardCallBack!=null)
		{
			closeBoardCallBack();
		}
	}
	public void CloseChargePanel()
	{
		if(gameChargePanelCloseCallback!=null)
		{
			gameChargePanelCloseCallback();
		}
	}
	public void TurnToChargePanel()
	{
		if(gameChargeDialogOkCallBack!=null)
		{
			gameChargeDialogOkCallBack();
		}
	}
	public void CloseChargeDialog()
	{
		if(gameChargeDialogCloseCallBack!=null)
		{
			gameChargeDialogCloseCallBack();
		}
	}

	public void ChargeSuccess()
	{
		if(gameChargeOkCallBack!=null)
		{
			gameChargeOkCallBack();
		}
	}

	public void CityExploreMoveOver()
	{
		if(cityExploreMoveOverCallBack!=null)
		{
			cityExploreMoveOverCallBack();
		}
	}

	public void BagResolveOver()
	{
		if(bagResolveOverCallBack!=null)
		{
			bagResolveOverCallBack();
		}
	}

	public void GameUIHide()
	{
		if(gameUIHideCallBack!=null)
		{
			gameUIHideCallBack();
		}
	}

	public void GameUIAppear()
	{
		if(gameUIAppearCallBack!=null)
		{
			gameUIAppearCallBack();
		}
	}

	public void LogoutCallBack()
	{
		if(gameLogoutOkCallBack != null)
		{
			gameLogoutOkCallBack();
		}
	}

	public void SendIosGuidCallBack(string guid)
	{
		if(getIosGuidCallBack != null)
		{
			getIosGuidCallBack(guid);
		}
	}

	public void SkillRotateOver()
	{
		if(skillRotateOverCallBack!= null)
		{
			skillRotateOverCallBack();
		}
	}

	public void CloseGameBagStone()
	{
		if(closeGameBagStoneCallBack != null)
		{
			closeGameBagStoneCallBack();
		}
	}

	public void ChooseGameBagStone(GameStoneCtrl stone)
	{
		if(chooseGameBagStoneCallBack != null)
		{
			chooseGameBagStoneCallBack(stone);
		}
	}

	public void CloseUpgradeStonePanel(StoneFromType type)
	{
		if(upgradePanelCloseCallBack != null)
		{
			upgradePanelCloseCallBack(type);
		}
	}

	public void CloseStoneDetailPanel()
	{
		if(detailStonePanelCloseCallBack != null)
		{
			detailStonePanelCloseCallBack();
		}
	}

	public void AppStorePayOK()
	{
		if(appStorePayOKCallBack!=null)
		{
			appStorePayOKCallBack();
		}
	}
}
