/*
 * Sets Ins on Awake so the base opening logic can be reached statically.
 */
using UnityEngine;

public class GameUI_Con_BestGift : GameUIConbase
{
    public static GameUI_Con_BestGift Ins;
    void Awake()
    {
        Ins = this;
    }

}
