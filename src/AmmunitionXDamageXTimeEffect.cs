/*
 * AmmunitionXTargetEffect asset whose ExecuteEffect forwards its value and the target to
 * EffectManager.AmmunitionXDamageXTime.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "AmmunitionXDamageXTimeEffect", menuName = "My Game/Card Effect/AmmunitionXDamageXTimeEffect")]
public class AmmunitionXDamageXTimeEffect : AmmunitionXTargetEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.AmmunitionXDamageXTime(value, target);
    }
    
}
