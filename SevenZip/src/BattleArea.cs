/*
 * Singleton holding both battle sides; SetTo moves the whole rig.
 */
using UnityEngine;

public class BattleArea : HxSingleMono<BattleArea>
{
    public PlayerArea PLAYER;
    public EnemyArea ENEMY;
    public void SetTo(Vector3 Pos)
    {
        gameObject.transform.position = Pos;
    }
}
