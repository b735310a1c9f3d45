/*
 * Debuff action that hands its value to EnemyManager.DealWeak; no target is passed.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "WeakAction", menuName = "My Game/Enemy Action/WeakAction")]
public class WeakAction : DebufAction
{
    public override void ExecuteAction(EnemyManager enemyManager, Caracter self){
        enemyManager.DealWeak(value);
    }
}
