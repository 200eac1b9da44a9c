/*
 * Binds the gem slots to the gems of the team at teamIndex and can report which gem types are
 * equipped. Ins points to whichever instance woke last.
 */
using UnityEngine;
using System.Collections.Generic;
public class GameUI_Ctrl_TeamStoneManager : MonoBehaviour
{
    public static GameUI_Ctrl_TeamStoneManager Ins;

    public GameUI_Ctrl_TeamStone[] stones;
    public int teamIndex;
    void Awake()
    {
        
            Ins = this;
        
    }
    public void Init()
    {
        // Slot i takes the team's gem i while one exists and is empty after that. With four slots
        // and two gems, slots 2 and 3 get null and show as empty or not yet open.
        for (	int i = 0; i < this.stones.Length ; i++)
        {
            if (i < GameTeam.Instance.teams[teamIndex].stones.Count)
            {

                this.stones[i].stone = GameTeam.Instance.teams[teamIndex].stones[i];
            }
            else
            {

                this.stones[i].stone = null;
            } this.stones[i].Init();
        }
    }
    public void Clear()
    {
        for (int i = 0; i < this.stones.Length; i++)
        {
              this.stones[i].Clear();
        }
    }
    /// <summary>
    /// 获取当前所有装备宝石的类型
    /// </summary>
    /// <returns></returns>
    public List<GameProType> GetEquipedStoneTypes() {
        List<GameProType> types = new List<GameProType>();
        for (int i = 0; i < stones.Length; i++) {
            if (stones[i].stone != null && !types.Contains(stones[i].stone.type)) 
                types.Add(stones[i].stone.type);
        }
        return types;
    }

    /// <summary>
    /// Appear and Hide only toggle the slot objects; they do not rebind the gems.
    /// </summary>
    public void Appear()
    {
        for (int i = 0; i < this.stones.Length; i++)
        {
            this.stones[i].gameObject.SetActive(true);
        }
    }
    public void Hide()
    {
        for (int i = 0; i < this.stones.Length; i++)
        {
            this.stones[i].gameObject.SetActive(false);
        }
    }
}
