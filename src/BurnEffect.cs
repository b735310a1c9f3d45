/*
 * Targeted card-effect asset that forwards its value and target to EffectManager.Burn on
 * execution.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "BurnEffect", menuName = "My Game/Card Effect/BurnEffect")]
public class BurnEffect : TargetCardEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.Burn(value, target);
    }
    
}
