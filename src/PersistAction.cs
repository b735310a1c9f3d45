/*
 * Buff action that passes its value to EnemyManager.GainPersist for the acting enemy.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "PersistAction", menuName = "My Game/Enemy Action/PersistAction")]
public class PersistAction : BuffAction
{
    public override void ExecuteAction(EnemyManager enemyManager, Caracter self){
        enemyManager.GainPersist(value, self);
    }
}
