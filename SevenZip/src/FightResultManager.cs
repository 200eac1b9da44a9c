/*
 * Routes a finished fight's outcome to the game-mode object that owns it, then later opens that
 * mode's result UI. SetResult stores the mode in types and the win flag, then calls the
 * mode-specific handler. AfterLoadScene reads the stored types to pick which UI object to
 * instantiate, so SetResult must run first. Fight types outside the three handled cases only
 * update the stored fields.
 */
using UnityEngine;


/// <summary>
///     战斗结果处理
/// </summary>
public class FightResultManager : HxSingleton<FightResultManager>
{
    public FightType types;

    //是否需要显示战斗结果
    //武神塔直接显示，互动事件要看情况而定，所以默认为false
    public bool ifNeedShowFightResult;
    public bool isSuccess;
    public int dropIndex = -1;
    public bool hasDrop;
    public ChallengeDifficulty diffType;


    public void SetResult(FightType type, bool isSuccess, int star)
    {
        this.isSuccess = isSuccess;
        types = type;
        switch (type)
        {
            case FightType.WuShenTa:
                if (isSuccess)
                {
                    // diffType is passed together with a fixed 3, so diffType must be set before
                    // SetResult reports a tower win.
                    GameCopter.Instance.CopterWin(diffType, 3);
                }
                else
                {
                    GameCopter.Instance.CopterFailure();
                }

                break;
            case FightType.Rank:
                if (isSuccess)
                {
                    GameRank.Instance.RankWin(1);
                }
                else
                {
                    GameRank.Instance.RankWin(0);
                }

                break;
            case FightType.GrabMedal:
                GameMedal.Instance.SubmitMedalFightResult(isSuccess);
                break;
        }
    }

    public void AfterLoadScene()
    {
        switch (types)
        {
            case FightType.WuShenTa:
                GameUI_Con_Tower.Ins.InstanceUIObj();
                break;
            case FightType.Rank:
                GameUI_Con_FightResult.Ins.InstanceUIObj();
                break;
            case FightType.GrabMedal:
                GameUI_Con_Medal.Ins.InstanceUIObj();
                break;
        }
    }
}
