/*
 * Publishes the instance through the static Ins field when Awake runs.
 */
using UnityEngine;

public class Game_Con_BuySuccess : GameUIConbase {

    public static Game_Con_BuySuccess Ins;
    void Awake()
    {
        Ins = this;
    }

}
