/*
 * Shows one stone slot of another player's team. A non-null server stone is looked up by both id
 * and level to get its icon, level text and quality-coloured name. A null stone hides the three
 * widgets.
 */
using UnityEngine;


public class GameUI_Ctrl_OtherPlayerTeamStone : MonoBehaviour
{
    //石头信息
    public ServerStoneCtrl stone;

    //石头ICON
    public UITexture icon;
    //石头等级
    public UILabel stoneLevel;
    //石头名称
    public UILabel stoneName;


    public void Init()
    {

        if (stone != null)
        {
            icon.enabled = true;
            stoneLevel.enabled = true;
            stoneName.enabled = true;
            ClientStoneAttributeCtrl ctrl = ClientStoneData.Instance.GetStoneCtrl(stone.stoneId, stone.level);
            icon.mainTexture = HxSingleton<HxIO>.Ins.LoadStone(ctrl.icon);
            // The level text comes from the definition chosen with the server level, not from the
            // server entry directly.
            stoneLevel.text = ctrl.level.ToString();
            stoneName.text = ctrl.name;
            stoneName.color = GameTools.GetSkillColor((QuType)ctrl.quality);
        }
        else
        {
            icon.enabled = false;
            stoneLevel.enabled = false;
            stoneName.enabled = false;
        }
    }
}
