/*
 * Debuff action that deals frail equal to its value; the acting enemy is not passed on.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "FrailAction", menuName = "My Game/Enemy Action/FrailAction")]
public class FrailAction : DebufAction
{
    public override void ExecuteAction(EnemyManager enemyManager, Caracter self){
        enemyManager.DealFrail(value);
    }
}
