/*
 * Enemy action dealing its value as damage, after which a bleeding attacker hurts itself.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "DamageAction", menuName = "My Game/Enemy Action/DamageAction")]
public class DamageAction : EnemyAction
{
    public override void ExecuteAction(EnemyManager enemyManager, Caracter self)
    {
        enemyManager.DealDamage(value, self);
        //gere saignement
        if(self.bleed>0){
            // Bleed 3 costs 3 health through a negative Heal and leaves bleed 2.
            int tmp = self.bleed;
            self.bleed--;
            self.stateBar.StateChange();
            self.Heal(-tmp);
        }
    }
}
