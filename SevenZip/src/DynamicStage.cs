/*
 * Unload clears enemy and player monsters, then destroys this stage object.
 */
using UnityEngine;

public class DynamicStage : HxSingleMono<DynamicStage> {

    public void Unload()
    {
        HxSingleton<BattleMonster>.Ins.ClearEnemyMonster();
        HxSingleton<BattleMonster>.Ins.ClearPlayerMonster();
        Destroy(gameObject);
    }
}
