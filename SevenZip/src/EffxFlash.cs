/*
 * Attaches the effect to the monster's body anchor, and Delete destroys it without delay.
 */
using UnityEngine;

public class EffxFlash : Effx
{
    public override void ActionOn(Monster SHELL)
    {
        transform.parent = SHELL.CHARFRAME.BodyAnchor;
        transform.position = SHELL.CHARFRAME.BodyAnchor.position;
    }
    public override void Delete()
    {
        base.Delete();
    }
}
