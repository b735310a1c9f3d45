/*
 * Debuff-style action that passes its value to EnemyManager.DealPoison; the acting enemy is not
 * passed on.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "PoisonAction", menuName = "My Game/Enemy Action/PoisonAction")]
public class PoisonAction : EnemyAction
{
    public override void ExecuteAction(EnemyManager enemyManager, Caracter self){
        enemyManager.DealPoison(value);
    }
}
