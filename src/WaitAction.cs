/*
 * Enemy action whose ExecuteAction has an empty body, leaving all state unchanged.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "WaitAction", menuName = "My Game/Enemy Action/WaitAction")]
public class WaitAction : EnemyAction
{
    public override void ExecuteAction(EnemyManager enemyManager, Caracter self){
       
    }
}
