using UnityEngine;
    
/// <summary>
/// Game User Interface消息传递类
/// 所有与ngui传递相关类会用到
/// </summary>
public class GameUIMessage : MonoBehaviour
{
    /// <summary>
    /// 客栈住宿按纽点击
    /// </summary>
    public void TavernButtonDown()
    {
    }

    /// <summary>
    /// 装备按扭点击
    /// </summary>
    public void EquipButtonDown()
    {
    }

    /// <summary>
    /// 技能按扭点击
    /// </summary>
    public void SkillButtonDown()
    {
    }

    /// <summary>
    /// 升级按扭点击
    /// </summary>
    public void EnhancementButtonDown()
    {
    }

    /// <summary>
    /// 升阶按扭点击
    /// </summary>
    public void EvolutionButtonDown()
    {
    }

    /// <summary>
    /// 主菜单按扭点击
    /// </summary>
    public void MainMenuButtonDown()
    {
    }

    /// <summary>
    /// 战斗按扭点击
    /// </summary>
    public void BattleButtonDown()
    {
    }

    /// <summary>
    /// 挖宝按扭点击
    /// </summary>
    public void TreasureButtonDown()
    {
    }

    /// <summary>
    /// 商城按扭点击
    /// </summary>
    public void ShopButtonDown()
    {
    }

    /// <summary>
    /// 友人按扭点击
    /// </summary>
    public void FriendButtonDown()
    {
    }

    /// <summary>
    /// 其他按扭点击
    /// </summary>
    public void OtherButtonDown()
    {
    }
}
