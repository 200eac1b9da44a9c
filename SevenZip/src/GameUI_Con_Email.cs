/*
 * Records itself as Ins and holds an emailContentUI string field.
 */
using UnityEngine;

public class GameUI_Con_Email : GameUIConbase 
{
    public static GameUI_Con_Email Ins;
	
    void Awake()
    {
        Ins = this;
    }
    public string emailContentUI;
}
