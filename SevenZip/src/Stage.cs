/*
 * Holds the current battle's identifiers and results, and ends each battle mode. MakeStage records
 * the battle and field IDs and looks up the scene image ID. Each ...Over method clears the gem,
 * icon and prefab caches through ClearMemory and reports the outcome to the matching server or
 * result service. The PVB, boss and catch endings also add a handler to that service's callback,
 * which opens the mode's result screen or returns from the scene.
 */
using UnityEngine;

public class Stage : HxSingleton<Stage>
{
    #region member
    public FightType type;

    public string BattleID;

    public string FieldID;

    public string CJID;
    public int Wave = 1;

    public bool LightMapped;
    public int Star = 1;
    public bool Result;
    public bool PVPResult = true;
    #endregion
    public void MakeStage(string battleId, string fieldId)
    {
        Wave = 1;
        BattleID = battleId;
        // The image ID is looked up by BattleID, so BattleID has to be assigned before this line.
        CJID = ClientBattleData.Instance.GetClientBattleCtrl(BattleID).imageId;
        FieldID = fieldId;
    }

    #region PVE
    /// <summary>
    /// Stores the result and star count, then sends the same BattleOver call with the star count
    /// for a win or a loss.
    /// </summary>
    public void PVEBattleOver(bool result, int star)
    {
        Result = result;
        Star = star;
		
		ClearMemory();
		
        if (Result)
        {
            ServerBattle.Instance.BattleOver(BattleID, FieldID, star);
        }
        else
        {
            ServerBattle.Instance.BattleOver(BattleID, FieldID, star);
        }
    }
    #endregion
    #region Tower
    public void TowerBattleOver(bool result)
    {
        ClearMemory();
        // Tower stars are a random 1 to 3, because the integer Random.Range excludes its upper
        // bound of 4.
        HxSingleton<FightResultManager>.Ins.SetResult(type, result, Random.Range(1, 4));
    }
    #endregion
    #region PVP
    public void PVPBattleOver(bool result)
    {
        ClearMemory();
        // PVP always reports 3 stars.
        HxSingleton<FightResultManager>.Ins.SetResult(type, result, 3);
    }
    #endregion
    #region PVB
    /// <summary>
    /// Sends the score, then adds PVBWin or PVBLose to the hit callback; both open the same
    /// PVBResult screen.
    /// </summary>
    public void PVBBattleOver(bool result, int Score)
    {
        Result = result;
        ClearMemory();
        if (result)
        {
            GameInfect.Instance.InfectOverFight(Score, result); //true
            GameInfect.Instance.gameInfectFightHitCallBack += PVBWin;
        }
        else
        {
            GameInfect.Instance.InfectOverFight(Score, result); //false
            GameInfect.Instance.gameInfectFightHitCallBack += PVBLose;
        }
    }

    public void PVBWin(string str)
    {
        HxSingleMono<PVBResult>.Ins.Open();
    }

    public void PVBLose(string str)
    {
        HxSingleMono<PVBResult>.Ins.Open();
    }
    #endregion
   #region Boss
   /// <summary>
   /// Same pattern as PVB: the score goes to the guild boss service, and either handler opens
   /// BossResult.
   /// </summary>
   public void BossBattleOver(bool result, int Score)
    {        
        Result = result;
        ClearMemory();
        if (result)
        {
            GameGuild.Instance.ServerGuildBossHit(Score, result); //true
            GameGuild.Instance.gameGuildBossHitCallBack += BossWin;
        }
        else
        {
            GameGuild.Instance.ServerGuildBossHit(Score, result); //false
            GameGuild.Instance.gameGuildBossHitCallBack += BossLoss;
        }
    }

    public void BossWin()
    {
        HxSingleMono<BossResult>.Ins.Open();
    }

    public void BossLoss()
    {
        HxSingleMono<BossResult>.Ins.Open();
    }
    #endregion

    #region Elite
    /// <summary>
    /// Elite and light matches report 1 for a win and 0 for a loss.
    /// </summary>
    public void EliteBattleOver(bool result)
    {
        Result = result;
        ClearMemory();
        if (Result)
        {
            ServerBattle.Instance.EliteBattleOver(1);
        }
        else
        {
            ServerBattle.Instance.EliteBattleOver(0);
        }
    }
	#endregion
	#region Light
    public void FlashyMatchOver(bool result)
    {
        Result = result;
        ClearMemory();
        if (Result)
        {
            ServerBattle.Instance.FlashyMatchOver(1);
        }
        else
        {
            ServerBattle.Instance.FlashyMatchOver(0);
        }
    }
	#endregion
    #region Catch
    /// <summary>
    /// The catch result is sent before the handler is added. Each handler removes itself when it
    /// runs, so one registration answers one reply. A win opens the catch start screen; a loss
    /// loads the return scene.
    /// </summary>
    public void CatchGameOver(bool result)
    {
        ServerPetCaptrue.Instance.CaptrueFieldOver(result);
        ClearMemory();
        if (result)
        {
             ServerPetCaptrue.Instance.serverCaptrueFieldOverCallBack += CatchGameWinCallBack;
        }
        else
        {
            
            ServerPetCaptrue.Instance.serverCaptrueFieldOverCallBack += CatchGameLoseCallBack;
        }
    }

    private void CatchGameWinCallBack(int result, string petID)
    {
        ServerPetCaptrue.Instance.serverCaptrueFieldOverCallBack -= CatchGameWinCallBack;
        HxSingleMono<UIStartCatch>.Ins.Open();
    }

    private void CatchGameLoseCallBack(int result, string petID)
    {
        ServerPetCaptrue.Instance.serverCaptrueFieldOverCallBack -= CatchGameLoseCallBack;
        PELTERIA_SceneManager.Ins.LoadFightGomeBackScene();
    }
    #endregion
    #region Gold
    public void GoldGameOver(bool result)
    {
        Result = result;
        // Here the server is told before the caches are cleared.
        ServerBattle.Instance.EndGoldBattle(result);
        ClearMemory();
    }
    #endregion
    #region ClearMemory
    /// <summary>
    /// Empties the shared gem, icon and prefab caches and, when the main UI manager exists, shows
    /// the lobby.
    /// </summary>
    void ClearMemory()
    {
        HxSingleton<GemManager>.Ins.GEM.Clear();
        HxSingleton<HxIO>.Ins.ICON.Clear();
        HxSingleton<HxIO>.Ins.PrefabGo.Clear();
        if (GameUI_MainManager.uiManager != null)
        {
            GameUI_MainManager.uiManager.AppearLobby();
        }
    }
    #endregion
}
