/*
 * Shows one gem slot of a team and is refreshed through Init after stone is set. An empty slot
 * shows either nothing or a required-level label, based on the player's level and the open level
 * set for this slot index in config.
 */
using UnityEngine;

public class GameUI_Ctrl_TeamStone : MonoBehaviour
{

    public	            UITexture	           icon	    ;
    public	            UISprite	           bg	    ;
    public	            UILabel	               stoneName	    ;
    public              GameStoneCtrl          stone   ;
    /// <summary>
    /// The player level at which this slot opens, read from stone_slot_level by index.
    /// </summary>
    public int openLevel;
    public int index;
 
    public  UILabel level;
    // Use this for initialization
    void Awake()
    {
        // Read once on Awake, and read again in Init so that it follows whatever index holds at
        // that call.
        openLevel = ClientBaseConfig.Instance.data.stone_slot_level[index];
    }
	
    /// <summary>
    /// 清除宝石渲染图示
    /// </summary>
    public void Clear()
    {
        this.icon = null;
        this.bg = null;
        this.stoneName = null;
        this.level = null;
    }
    /// <summary>
    /// 增添宝石视窗，并激活激活视窗
    /// </summary>
    public void AddStone()
    {

        //icon
        this.icon.enabled = true;
        // The texture is loaded by the stone's icon name, and the name is tinted with the same
        // quality colours used for skills.
        this.icon.mainTexture = HxSingleton<HxIO>.Ins.LoadStone(this.stone.icon);

        //name
        this.stoneName.enabled = true;
        this.stoneName.text = this.stone.name;
        // A filled slot never shows the open-level label.
        this.level.enabled = false;
        //品质
        this.stoneName.color = GameTools.GetSkillColor(this.stone.quality);
    }
    /// <summary>
    /// 去除宝石渲染视窗
    /// </summary>
    public void RemoveStone()
    {
        //icon
        this.icon.enabled = false;

        //name
        this.stoneName.text = string.Empty;

    }
    public void Lock()
    {
    }
    public void UnLock()
    {
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        openLevel = ClientBaseConfig.Instance.data.stone_slot_level[index];
        if (this.stone == null)
        {
            this.icon.enabled = false;


            // With an open level of 20, a level-15 player sees the label, which joins a language
            // string with 20. A level-20 player sees nothing, because the check uses >=.
            if (GamePlayer.Instance.data.playerLevel >= openLevel)
            {
                this.level.enabled = false;
            }
            else
            {
                this.level.enabled = true;
                this.level.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_96) + ClientBaseConfig.Instance.data.stone_slot_level[index].ToString();
            }

            this.stoneName.enabled = false;
            
        }
        else
        {
            //icon

            this.icon.enabled = true;
            // The filled branch matches AddStone: it loads the icon, shows and colours the name,
            // and hides the level label.
            this.icon.mainTexture = HxSingleton<HxIO>.Ins.LoadStone(this.stone.icon);
            //name
            this.stoneName.enabled = true;

            this.stoneName.text = this.stone.name;
            //品质
            this.stoneName.color = GameTools.GetSkillColor(this.stone.quality);
            this.level.enabled = false;
        }
    }
}
