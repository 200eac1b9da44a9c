/*
 * Shows one drop slot in the explore results: a count label, a name, an icon and optional pet or
 * skill backgrounds. InitData sets the starting count and hides both backgrounds, and AddCount
 * adds to the count when more of the same drop arrives. SetPetBG and SetSkillBG show one
 * background again with the given texture.
 */
using UnityEngine;
public class GameUI_Ctrl_ExploreDrop : MonoBehaviour
{
    /// <summary>
    ///物品数量
    /// </summary>
    public UILabel Label_AddValue;
    //物品名字
    public UILabel label_Name;
    //物品icon
    public UITexture Icon;
    public UITexture bg_pet;
    public UITexture bg_skill;
    public string id;
    //显示数量
    private int CurrentCount;
    /// <summary>
    /// 释放资源
    /// </summary>
    void OnDestroy()
    {
        Icon=null;
        bg_pet=null;
        bg_skill=null;
    }
    /// <summary>
    /// 初始化
    /// </summary>
    public void InitData(int count,string id)
    {
        CurrentCount=count;
        Label_AddValue.text=CurrentCount.ToString();
        this.id=id;
        // Only bg_pet is checked for null, but bg_skill is hidden too, so a prefab with a pet
        // background must also have a skill background.
        if (bg_pet != null)
        {
            bg_pet.gameObject.SetActive(false);
            bg_skill.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 设置物品icon
    /// </summary>
    public void SetIcon(Texture tx)
    {
        Icon.mainTexture = tx;
    }
    public void SetName(string name)
    {
        if (label_Name != null)
        {
            label_Name.text = name;
        }
    }
    /// <summary>
    /// 增加数量
    /// </summary>
    public void AddCount(int count)
    {
        // Adds to the total, so receiving 3 after an initial 2 shows 5.
        CurrentCount+=count;
        Label_AddValue.text=CurrentCount.ToString();
    }
    //设置宠物背景
    public void SetPetBG(Texture tx)
    {
        bg_pet.mainTexture = tx;
        bg_pet.gameObject.SetActive(true);
    }
    public void SetSkillBG(Texture tx)
    {
        bg_skill.mainTexture = tx;
        bg_skill.gameObject.SetActive(true);
    }
}
