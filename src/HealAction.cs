/*
 * Enemy action that heals the acting enemy by its value through EnemyManager.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "HealAction", menuName = "My Game/Enemy Action/HealAction")]
public class HealAction : EnemyAction
{
    public override void ExecuteAction(EnemyManager enemyManager, Caracter self){
        enemyManager.Heal(value,self);
    }
}
