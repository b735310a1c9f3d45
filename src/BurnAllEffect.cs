/*
 * Area card-effect asset that forwards its value and target to EffectManager.BurnAll on execution.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "BurnAllEffect", menuName = "My Game/Card Effect/BurnAllEffect")]
public class BurnAllEffect : AOECardEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.BurnAll(value, target);
    }
    
}
