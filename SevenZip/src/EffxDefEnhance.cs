/*
 * Attaches to HeadUp, and its empty Delete override leaves the object alive.
 */
using UnityEngine;

public class EffxDefEnhance : Effx
{
    public override void Delete()
    {

    }
    public override void ActionOn(Monster SHELL)
    {
        transform.parent = SHELL.CHARFRAME.HeadUp;
        transform.position = SHELL.CHARFRAME.HeadUp.position;

    }
}
