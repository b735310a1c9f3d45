/*
 * Area card-effect asset that forwards its value and target to EffectManager.PoisonAll on
 * execution.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "PoisonAllEffect", menuName = "My Game/Card Effect/PoisonAllEffect")]
public class PoisonAllEffect : AOECardEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.PoisonAll(value, target);
    }
    
}
