/*
 * Summons whatever summonData the EnemyManager holds, not data stored on this action.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "SummonAction", menuName = "My Game/Enemy Action/SummonAction")]
public class SummonAction : EnemyAction
{
    public override void ExecuteAction(EnemyManager enemyManager, Caracter self){
       enemyManager.Summon(enemyManager.summonData);
    }
}
