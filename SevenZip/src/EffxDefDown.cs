/*
 * Sits on the body anchor, and Explow plays its particle system together with its children.
 */
using UnityEngine;

public class EffxDefDown : Effx
{
    public ParticleSystem PS;
    public override void Explow()
    {
        PS.Play(true);
    }
    public override void ActionOn(Monster SHELL)
    {
        transform.parent = SHELL.CHARFRAME.BodyAnchor;
        transform.position = SHELL.CHARFRAME.BodyAnchor.position;
    }
}
