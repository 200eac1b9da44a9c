/*
 * When given a monster, it parents to the body anchor but is placed at HeadUp, then plays its
 * particles at once; Delete destroys the object after two seconds.
 */
using UnityEngine;

public class EffxDispel : Effx
{
    public ParticleSystem PS;
    public override void ActionOn(Monster SHELL)
    {
        if (SHELL!=null)
        {
            transform.parent = SHELL.CHARFRAME.BodyAnchor;
            transform.position = SHELL.CHARFRAME.HeadUp.position;
            Explow();
        }
    }
    public override void Explow()
    {
        PS.Play(true);
    }
    public override void Delete()
    {
        base.Delete(2);
    }
}
