/*
 * On attach, it sits at the step anchor and freezes the ice visual; Delete melts the ice and
 * destroys the object 1.5 seconds later.
 */
using UnityEngine;

public class EffxFrozen : Effx
{
    public TxICE ICE;
    public override void ActionOn(Monster SHELL)
    {
        transform.parent = SHELL.CHARFRAME.StepAnchor;
        transform.position = SHELL.CHARFRAME.StepAnchor.position;
        ICE.Freeze();
    }
    public override void Delete()
    {    
        ICE.Melt();
        base.Delete(1.5f);
    }
}
