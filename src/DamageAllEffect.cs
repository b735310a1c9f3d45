/*
 * Area card-effect asset; on execution it passes its value and target to
 * EffectManager.DealDamageAll, nothing more.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "DamageAllEffect", menuName = "My Game/Card Effect/DamageAllEffect")]
public class DamageAllEffect : AOECardEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.DealDamageAll(value, target);
    }
    
}
