/*
 * Asks EnemyManager to make the acting enemy immune to poison; no value is passed with the
 * request.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "PoisonImuneAction", menuName = "My Game/Enemy Action/PoisonImuneAction")]
public class PoisonImuneAction : EnemyAction
{
    public override void ExecuteAction(EnemyManager enemyManager, Caracter self){
        enemyManager.PoisonImune(self);
    }
}
