/*
 * Targeted card-effect asset; on execution it passes its value and target to
 * EffectManager.DealPiercingDamageTarget, and nothing more.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "PiercingDamageTargetEffect", menuName = "My Game/Card Effect/PiercingDamageTargetEffect")]
public class PiercingDamageTargetEffect : TargetCardEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.DealPiercingDamageTarget(value, target);
    }
    
}
