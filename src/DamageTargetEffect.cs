/*
 * Targeted card-effect asset; on execution it passes its value and target to
 * EffectManager.DealDamageTarget, nothing more.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "DamageTargetEffect", menuName = "My Game/Card Effect/DamageTargetEffect")]
public class DamageTargetEffect : TargetCardEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.DealDamageTarget(value, target);
    }
    
}
