/*
 * Area card-effect asset that forwards its value and target to EffectManager.BleedAll on
 * execution.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "BleedAllEffect", menuName = "My Game/Card Effect/BleedAllEffect")]
public class BleedAllEffect : AOECardEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.BleedAll(value, target);
    }
    
}
