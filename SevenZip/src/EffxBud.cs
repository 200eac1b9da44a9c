/*
 * Parents itself to the body's root bone. On Explow it spawns HpBall at the source's body anchor
 * and launches it toward the target's body anchor, and Delete waits one second before destroying
 * the object.
 */
using UnityEngine;

public class EffxBud : Effx
{
    public GameObject HpBall;
    public override void Explow()
    {
        GameObject Ball=Instantiate(HpBall) as GameObject;
        Ball.transform.position = CurrentEff.from.SHELL.CHARFRAME.BodyAnchor.position;
        TxDrawHp Tx = Ball.GetComponent<TxDrawHp>();
        Tx.Launch(CurrentEff.to.SHELL.CHARFRAME.BodyAnchor.position);
    }
    public override void ActionOn(Monster SHELL)
    {
        transform.parent = SHELL.BODY.RootBone;
        transform.position = SHELL.BODY.RootBone.position;
    }
    public override void Delete()
    {
        Destroy(gameObject,1);
    }
}
