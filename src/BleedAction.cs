/*
 * Enemy action asset passing its configured value to the enemy manager as bleed.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "BleedAction", menuName = "My Game/Enemy Action/BleedAction")]
public class BleedAction : EnemyAction
{
    public override void ExecuteAction(EnemyManager enemyManager, Caracter self)
    {
        enemyManager.DealBleed(value);
    }
}
