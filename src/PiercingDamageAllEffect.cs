/*
 * Area card-effect asset; on execution it passes its value and target to
 * EffectManager.DealPiercingDamageAll, and nothing more.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "PiercingDamageAllEffect", menuName = "My Game/Card Effect/PiercingDamageAllEffect")]
public class PiercingDamageAllEffect : AOECardEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.DealPiercingDamageAll(value, target);
    }
    
}
