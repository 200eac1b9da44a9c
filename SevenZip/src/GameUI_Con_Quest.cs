/*
 * Four quest and sign-in holders, each of which only records itself in its own static Ins during
 * Awake and opens through the base.
 */
using UnityEngine;

public class GameUI_Con_ActivityQuest : GameUIConbase
{

    public static GameUI_Con_ActivityQuest Ins;
    void Awake()
    {
        Ins = this;
    }
}

public class GameUI_Con_DailyQuest : GameUIConbase
{

    public static GameUI_Con_DailyQuest Ins;
    void Awake()
    {
        Ins = this;
    }
}

public class GameUI_Con_DailySign : GameUIConbase
{
    public static GameUI_Con_DailySign Ins;
    void Awake()
    {
        Ins = this;
    }
}

public class GameUI_Con_Quest : GameUIConbase
{
    public static GameUI_Con_Quest Ins;
    void Awake()
    {
        Ins = this;
    }
}
