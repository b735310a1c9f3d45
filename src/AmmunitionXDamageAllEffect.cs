/*
 * AmmunitionXAOEEffect asset whose ExecuteEffect forwards its value and the target to
 * EffectManager.AmmunitionXDamageAll.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "AmmunitionXDamageAllEffect", menuName = "My Game/Card Effect/AmmunitionXDamageAllEffect")]
public class AmmunitionXDamageAllEffect : AmmunitionXAOEEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.AmmunitionXDamageAll(value, target);
    }
    
}
