/*
 * Buff action that passes its value to EnemyManager.GainForce for the acting enemy.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ForceAction", menuName = "My Game/Enemy Action/ForceAction")]
public class ForceAction : BuffAction
{
    public override void ExecuteAction(EnemyManager enemyManager, Caracter self){
        enemyManager.GainForce(value, self);
    }
}
