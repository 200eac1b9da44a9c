/*
 * Keeps per-CultivateType level and experience copied from ServerCultivate, plus scratch state for
 * one practice session. That state is the chosen practice and consume types, the pet cards, skills
 * and their block counts picked for consumption, a pending experience gain and the current page.
 * Init must run before InitGameData because InitGameData adds into the dictionary Init creates.
 * ClearDatas resets only the scratch state, not the copied levels.
 */
using System.Collections.Generic;
/// <summary>
/// 升级练习管理
/// </summary>
public class GameCultivate : GameBase
{
    static GameCultivate instance;
    /// <summary>
    /// One entry per CultivateType reported by the server.
    /// </summary>
    public Dictionary<CultivateType, GameCultivateCtrl> datas;
    public int tempAddExp;

    public PracticeType practiceType;
    public ConsumeType consumeType;
    public List<GameCardCtrl> delPetCards = new List<GameCardCtrl>();
    public Dictionary<string, int> delPetBlockCards = new Dictionary<string, int>();

    public List<GameSkillCtrl> delSkills = new List<GameSkillCtrl>();
    public Dictionary<string, int> delSkillBlocks = new Dictionary<string, int>();
    /// <summary>
    /// 消耗品所在的页
    /// </summary>
    public int tempPage;


    private GameCultivate()
    {

    }

    public static GameCultivate Instance
    {
        get
        {
            if (instance == null)
                instance = new GameCultivate();
            return instance;
        }
    }

    public override void Init()
    {
        base.Init();
        datas = new Dictionary<CultivateType, GameCultivateCtrl>();
    }

    public override void InitGameData()
    {
        foreach (CultivateType type in ServerCultivate.Instance.datas.Keys)
        {
            // Dictionary.Add throws if a type is already present, so a second InitGameData without
            // a fresh Init fails.
            this.datas.Add(type, new GameCultivateCtrl());
            this.datas[type].level = ServerCultivate.Instance.datas[type].level;
            this.datas[type].exp = ServerCultivate.Instance.datas[type].exp;
            // arg is derived as ten times the level; level 3 gives 30.
            this.datas[type].arg = this.datas[type].level * 10;
        }
    }

    /// <summary>
    /// Clears the selected consumables and pending experience, and returns to page 1 rather than 0.
    /// </summary>
    public void ClearDatas()
    {
        delPetCards.Clear();
        delPetBlockCards.Clear();
        delSkills.Clear();
        delSkillBlocks.Clear();
        tempAddExp = 0;
        tempPage = 1;
    }

}
