/*
 * Holders for the pet screens. Most copy a pet or card id onto their target UI in InitObj before
 * creation: Evolution, Relove and Stage take it from an instance field, and Potential from a
 * static one.
 */
using UnityEngine;

public class GameUI_Con_Pet_Evolution : GameUIConbase //进化
{
    public string petId;
    public static GameUI_Con_Pet_Evolution Ins;
    void Awake()
    {
        Ins = this;
    }

    public override void InitObj()
    {
        // petId is set on this holder itself, not statically.
        GameUI_Evolution.cardId = petId;
    }

}

/// <summary>
/// Only records Ins, and no parameters are passed.
/// </summary>
public class GameUI_Con_Pet_Inherit : GameUIConbase //传承
{
    public static GameUI_Con_Pet_Inherit Ins;
    void Awake()
    {
        Ins = this;
    }

}

public class GameUI_Con_Pet_Melt : GameUIConbase
{
    public static GameUI_Con_Pet_Melt Ins;
    public bool melt;
    void Awake()
    {
        Ins = this;
    }
    /// <summary>
    /// Runs after the prefab is created, so GameUI_Melt.melt is set later than the InitObj values
    /// of the other holders.
    /// </summary>
    public override void InitData()
    {
        GameUI_Melt.melt = melt;
    }
}

public class GameUI_Con_Pet_Potential : GameUIConbase
{
    public static string cardId;
    public static GameUI_Con_Pet_Potential Ins;
    void Awake()
    {
        Ins = this;
    }

    public override void InitObj()
    {
        GameUI_Potential.cardId = cardId;
    }
}

public class GameUI_Con_Pet_Relove : GameUIConbase //转生
{
    public string petId;
    public static GameUI_Con_Pet_Relove Ins;
    void Awake()
    {
        Ins = this;
    }

    public override void InitObj()
    {
        GameUI_GameZhuanShen.petId = petId;
    }
}

public class GameUI_Con_Pet_Stage : GameUIConbase //升段
{
    public string petId;
    public static GameUI_Con_Pet_Stage Ins;
    void Awake()
    {
        Ins = this;
    }

    public override void InitObj()
    {
        GameUI_Pet_Stage.cardId = petId;
    }
}

public class GameUI_Con_Pet_Train : GameUIConbase //培养
{
    public static GameUI_Con_Pet_Train Ins;
    void Awake()
    {
        Ins = this;
    }

}
