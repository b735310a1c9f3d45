/*
 * AmmunitionXTargetEffect asset whose ExecuteEffect forwards its value and the target to
 * EffectManager.AmmunitionXDamageTarget.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "AmmunitionXDamageTargetEffect", menuName = "My Game/Card Effect/AmmunitionXDamageTargetEffect")]
public class AmmunitionXDamageTargetEffect : AmmunitionXTargetEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.AmmunitionXDamageTarget(value, target);
    }
    
}
