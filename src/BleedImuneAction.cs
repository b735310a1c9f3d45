/*
 * Enemy action asset asking the enemy manager to run BleedImune on the acting character.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "BleedImuneAction", menuName = "My Game/Enemy Action/BleedImuneAction")]
public class BleedImuneAction : EnemyAction
{
    public override void ExecuteAction(EnemyManager enemyManager, Caracter self)
    {
        enemyManager.BleedImune(self);
    }
}
