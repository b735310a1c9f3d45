/*
 * Enemy action that gives the acting enemy evade equal to its value through EnemyManager.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "EvadeAction", menuName = "My Game/Enemy Action/EvadeAction")]
public class EvadeAction : EnemyAction
{
    public override void ExecuteAction(EnemyManager enemyManager, Caracter self){
        enemyManager.GainEvade(value, self);
    }
}
