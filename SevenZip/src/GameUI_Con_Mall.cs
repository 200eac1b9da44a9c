/*
 * SetOpenType stores a GachaEffectType, and after creation InitData opens GameUI_Mall.instance
 * with it, so it must be set before opening.
 */
using UnityEngine;

public class GameUI_Con_Mall : GameUIConbase
{
    public static GameUI_Con_Mall Ins;
    private GachaEffectType type;
    void Awake()
    {
        Ins = this;
    }

    public override void InitData()
    {
        base.InitData();
        GameUI_Mall.instance.Open(type);
    }

    public void SetOpenType(GachaEffectType type)
    {
        this.type = type;
    }
}
