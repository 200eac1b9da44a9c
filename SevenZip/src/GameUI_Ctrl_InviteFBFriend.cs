/*
 * Shows one level reward row from a GameLevelUpCtrl. The first Init writes the level text, renames
 * the icon after the level and passes each reward to an item slot. Every Init then picks the
 * buttons and the claimed tag from the player's level and whether the reward was taken. data must
 * be set before the first Init.
 */
using UnityEngine;

public class GameUI_Ctrl_InviteFBFriend : MonoBehaviour {

    public GameLevelUpCtrl data;
    public GameUI_Ctrl_LevelUpItem[] items;
    public GameObject btn_nor;
    public GameObject btn_Hide;
    public UILabel level;
    public UISprite tag;
    public GameObject icon;
    private bool first = true;


    public void Init()
    {
        if (first)
        {
            level.text = this.data.level.ToString()+ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_44);
            if (this.icon != null)
            {
                this.icon.name = this.data.level.ToString();
            }
            for (int i = 0; i < items.Length; i++)
            {
                // Slots beyond the reward count get a null item before their Init.
                if (i < data.items.Length)
                {
                    items[i].item = this.data.items[i];
                }
                else
                {
                    items[i].item = null;
                }
                items[i].Init();
            }
        }
        // A level above the player's shows only btn_Hide. A reached level shows btn_nor until the
        // reward is claimed, then neither button, only the tag.
        if (this.data.level > GamePlayer.Instance.data.playerLevel)
        {
            if (this.tag != null)
            {
                this.tag.enabled = false;
            }
            this.btn_nor.SetActive(false);
            this.btn_Hide.SetActive(true);
        }
        else
        {
            if (this.data.haveGot)
            {
                if (this.tag != null) { 
                    this.tag.enabled = true;
                }
                this.btn_nor.SetActive(false);
                this.btn_Hide.SetActive(false);
            }
            else
            {
                if (this.tag != null)
                {
                    this.tag.enabled = false;
                }
                this.btn_nor.SetActive(true);
                this.btn_Hide.SetActive(false);
            }
        }
        // Later Init calls skip the text and item setup and only refresh the button state.
        first = false;
    }
    /// <summary>
    /// Nulls the buttons and level label that Init uses, so call this only at teardown.
    /// </summary>
    public void Clear()
    {
        this.btn_nor = null;
        this.btn_Hide = null;
        this.level = null;
        this.tag = null;
        this.icon = null;
        for (int i = 0; i < items.Length; i++)
        {
            items[i].Clear();
        }
    }
}
