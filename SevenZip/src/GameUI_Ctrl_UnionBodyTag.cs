/*
 * One selectable role tag. Clicking it asks the tag manager to reselect everything with this tag's
 * type, so only one tag shows as chosen.
 */
using UnityEngine;

public class GameUI_Ctrl_UnionBodyTag : MonoBehaviour
{
    public UISprite spriteChoose;
    public GuildBodyState type;
    public UILabel labelTip;
    public GameUI_Ctrl_UnionBodyTagManager tagManager;


    public void SetChooseSprite(bool isChoose)
    {
        // Both the highlight sprite and the tip label follow the chosen state.
        this.spriteChoose.enabled = isChoose;
        this.labelTip.enabled = isChoose;
    }
    public void ClickTag()
    {
        this.tagManager.Init(this.type);
    }
} 
