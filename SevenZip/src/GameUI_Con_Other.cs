/*
 * Four holders that pass a static type, plus an info text for confirms, to their target UI classes
 * in InitObj before the prefab is created.
 */
using UnityEngine;

public class GameUI_Con_Other_AddSTAndSP : GameUIConbase
{
    public static ItemUseType type;
    public static GameUI_Con_Other_AddSTAndSP Ins;
    void Awake()
    {
        Ins = this;
    }
    public override void InitObj()
    {
        GameUI_AddSTAndSP.type = type;
    }
}

public class GameUI_Con_Other_Confirm : GameUIConbase
{
    public static GameConfirmType type;
    public static string info;
    public static GameUI_Con_Other_Confirm Ins;

    void Awake()
    {
        Ins = this;
    }

    public override void InitObj()
    {
        GameUI_Confirm.conType = type;
        GameUI_Confirm.infoText = info;
        // InitObj runs before the base checks hide, so a SHOW confirm opens without the blocking
        // panel and every other type opens with it.
        if (type == GameConfirmType.SHOW)
        {
            hide = false;
        }
        else
        {
            hide = true;
        }
    }

    /// <summary>
    /// Writes the statics, so the values persist for every later open until they are changed.
    /// </summary>
    public void SetConfirm(GameConfirmType _type, string _info)
    {
        type = _type;
        info = _info;
    }

}

public class GameUI_Con_Other_FastBuy : GameUIConbase
{
    public static ItemUseType type;
    public static GameUI_Con_Other_FastBuy Ins;
    void Awake()
    {
        Ins = this;
    }

    public override void InitObj()
    {
        GameUI_FastBuy.type = type;
    }
}


public class GameUI_Con_Other_FastTurn : GameUIConbase
{
    public static FastTurnType type;
    public static GameUI_Con_Other_FastTurn Ins;
    void Awake()
    {
        Ins = this;
    }

    public override void InitObj()
    {
        GameUI_FastTurn.type = type;
    }
}
