/*
 * Data holders for a battle layout: a control lists monster groups per round, and each monster
 * entry carries its id, money drop, card-drop flag and card. Init must run after monsterId is set;
 * it always creates an empty GameDropCard and fills data only when ClientMonsterData has the id,
 * leaving it null otherwise.
 */
using UnityEngine;

public class GameBattleCtrl
{
    // 几轮战斗
    public int roundCount;

    public GameRoundMonster[] monsters;
}

public class GameRoundMonster
{
    public GameBattleMonster[] monster;
}

public class GameBattleMonster
{
    /// <summary>
    /// 怪物ID
    /// </summary>
    public string monsterId;

    public ClientMonsterCtrl data;

    /// <summary>
    /// 金钱掉落
    /// </summary>
    public int money;

    /// <summary>
    /// 是否掉落卡牌
    /// </summary>
    public bool ifDrop;

    /// <summary>
    /// 卡牌信息
    /// </summary>
    public GameDropCard card;

    public void Init()
    {
        card = new GameDropCard();
        if (ClientMonsterData.Instance.dic.ContainsKey(monsterId))
        {
            data = ClientMonsterData.Instance.dic[monsterId];
        }
    }
}

public class GameDropCard
{
    public int level;

    //卡牌ID
    public string id;
}
