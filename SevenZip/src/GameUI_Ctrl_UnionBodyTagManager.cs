/*
 * Keeps single-choice selection across the three role tags. currentTag holds the chosen
 * GuildBodyState, which the edit panel compares and sends on confirm.
 */
using UnityEngine;

public class GameUI_Ctrl_UnionBodyTagManager : MonoBehaviour
{
    public GameUI_Ctrl_UnionBodyTag tagFuHuiZhang, tagZhangLao, tagTuanYuan;
    public GuildBodyState currentTag;

    public void Init(GuildBodyState bodyState)
    {
        // currentTag is stored even for a state with no tag here, in which case the default case
        // leaves every tag unhighlighted.
        currentTag = bodyState;
        
        // All three tags are cleared first, so after Init at most one tag is highlighted.
        tagFuHuiZhang.SetChooseSprite(false);
        tagZhangLao.SetChooseSprite(false);
        tagTuanYuan.SetChooseSprite(false);
        switch (bodyState)
        {
            case GuildBodyState.FUHUIZHANG:
                tagFuHuiZhang.SetChooseSprite(true);
                break;
            case GuildBodyState.NORMEMBER:
                tagTuanYuan.SetChooseSprite(true);
                break;
            case GuildBodyState.ZHANGLAO:
                tagZhangLao.SetChooseSprite(true);
                break;
            default:
                break;
        }
    }

}
