/*
 * Stores the stone, its source type and its property type list passed to SetData; InitData runs
 * only the base setup.
 */
using System.Collections.Generic;

public class GameUI_Con_Stone : GameUIConbase
{
    public static GameUI_Con_Stone Ins;

    private StoneFromType stoneFromType;

    private List<GameProType> stoneProTypeList;

    private GameStoneCtrl stoneCtrl;

    void Awake()
    {
        Ins = this;
    }

    public void SetData(StoneFromType stoneFromType, List<GameProType> stoneProTypeList, GameStoneCtrl stone)
    {
        // The list is kept as given, not copied, so later changes made by the caller show here.
        this.stoneFromType = stoneFromType;
        this.stoneProTypeList = stoneProTypeList;
        this.stoneCtrl = stone;
    }

    public override void InitData()
    {
        base.InitData();

    }
}
