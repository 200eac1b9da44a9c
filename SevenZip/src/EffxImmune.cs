/*
 * Attaches to the body anchor only when a monster is given, and Delete destroys the object without
 * delay.
 */
using UnityEngine;

public class EffxImmune : Effx
{
    public override void ActionOn(Monster SHELL)
    {
        if (SHELL != null)
        {
            transform.parent = SHELL.CHARFRAME.BodyAnchor;
            transform.position = SHELL.CHARFRAME.BodyAnchor.position;
        }
    }
    public override void Delete()
    {
        base.Delete();
    }
}
