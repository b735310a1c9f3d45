/*
 * Enemy action whose ExecuteAction only writes a debug log message and changes no game state.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "LifeSteal", menuName = "My Game/Enemy Action/LifeSteal")]
public class LifeSteal : EnemyAction
{
    public override void ExecuteAction(EnemyManager enemyManager, Caracter self){
       Debug.Log("n'est pas cense etre appele");
    }
}
