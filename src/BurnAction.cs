/*
 * Enemy action asset passing its configured value to the enemy manager as burn.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "BurnAction", menuName = "My Game/Enemy Action/BurnAction")]
public class BurnAction : EnemyAction
{
    public override void ExecuteAction(EnemyManager enemyManager, Caracter self)
    {
        enemyManager.DealBurn(value);
    }
}
