/*
 * Holds the per-day state and display parts of one monthly sign-in cell, with no behaviour of its
 * own.
 */
using UnityEngine;

public class GameUI_Ctrl_MonthSignCtrl : MonoBehaviour
{
    //物品类型
    public DropType droType;

    public string id;

    public bool haveSign;

    public bool today;

    public bool tomorrow;

    public UITexture icon;

    public UISprite tagSign;
}
