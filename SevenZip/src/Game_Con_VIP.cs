/*
 * Publishes the instance through the static Ins field when Awake runs.
 */
using UnityEngine;

public class Game_Con_VIP : GameUIConbase {

    public static Game_Con_VIP Ins;
    void Awake()
    {
        Ins = this;
    }
}
