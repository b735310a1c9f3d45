/*
 * Deals piercing damage equal to its value, then makes a bleeding enemy lose health equal to its
 * bleed.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "PiercingDamageAction", menuName = "My Game/Enemy Action/PiercingDamageAction")]
public class PiercingDamageAction : EnemyAction
{
    public override void ExecuteAction(EnemyManager enemyManager, Caracter self){
        enemyManager.DealPiercingDamage(value, self);
        // With bleed 3, the enemy takes Heal(-3), losing 3 health, and keeps bleed 2.
        if(self.bleed > 0){
            int amount = self.bleed;
            self.bleed -= 1;
            self.stateBar.StateChange();
            self.Heal(-amount,false);
        }
    }
}
