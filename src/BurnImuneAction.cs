/*
 * Enemy action asset asking the enemy manager to run BurnImune on the acting character.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "BurnImuneAction", menuName = "My Game/Enemy Action/BurnImuneAction")]
public class BurnImuneAction : EnemyAction
{
    public override void ExecuteAction(EnemyManager enemyManager, Caracter self)
    {
        enemyManager.BurnImune(self);
    }
}
