/*
 * Parents to the monster's HeadUp anchor when one is given. Explow plays the particle system only
 * if one is assigned, and Delete destroys the object without delay.
 */
using UnityEngine;

public class EffxFireUp : Effx
{
    public ParticleSystem ps;
    public override void ActionOn(Monster SHELL)
    {
        if (SHELL!=null)
        {
            transform.parent = SHELL.CHARFRAME.HeadUp;
            transform.position = SHELL.CHARFRAME.HeadUp.position;
        }
    }
    public override void Explow()
    {
        if (ps!=null)
        {
            ps.Play(true);            
        }
    }
    public override void Delete()
    {
        base.Delete();
    }
}
