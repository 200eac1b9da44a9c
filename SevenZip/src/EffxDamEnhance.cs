/*
 * Attaches the effect to the monster's HeadUp anchor, and Delete destroys it without delay.
 */
using UnityEngine;

public class EffxDamEnhance : Effx
{
    public override void Delete()
    {
        base.Delete();
    }
    public override void ActionOn(Monster SHELL)
    {
        transform.parent = SHELL.CHARFRAME.HeadUp;
        transform.position = SHELL.CHARFRAME.HeadUp.position;
    }
}
