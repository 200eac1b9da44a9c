/*
 * Sets Ins on Awake and holds a chooseIndex that starts at -1, and InitData only calls the base.
 */
using UnityEngine;

public class GameUI_Con_PetEducate : GameUIConbase
{
    public static GameUI_Con_PetEducate Ins;
    private string chooseId;
    public int chooseIndex = -1;
    void Awake()
    {
        Ins = this;
    }
    public override void InitData()
    {
        base.InitData();        
    }

}
