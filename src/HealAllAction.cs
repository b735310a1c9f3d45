/*
 * Enemy action that calls EnemyManager.HealAll with its value; no single target is passed.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "HealAllAction", menuName = "My Game/Enemy Action/HealAllAction")]
public class HealAllAction : EnemyAction
{
    public override void ExecuteAction(EnemyManager enemyManager, Caracter self){
        enemyManager.HealAll(value);
    }
}
