/*
 * Gives the acting enemy shield equal to its value through EnemyManager.Shield.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ShieldAction", menuName = "My Game/Enemy Action/ShieldAction")]
public class ShieldAction : EnemyAction
{
    public override void ExecuteAction(EnemyManager enemyManager, Caracter self){
        enemyManager.Shield(value, self);
    }
}
