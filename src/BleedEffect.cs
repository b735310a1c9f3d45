/*
 * Targeted card-effect asset that forwards its value and target to EffectManager.Bleed on
 * execution.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "BleedEffect", menuName = "My Game/Card Effect/BleedEffect")]
public class BleedEffect : TargetCardEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.Bleed(value, target);
    }
    
}
