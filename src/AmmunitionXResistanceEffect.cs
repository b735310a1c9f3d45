/*
 * AmmunitionXEffect asset whose ExecuteEffect forwards its value and the target to
 * EffectManager.AmmunitionXResistance, nothing more.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "AmmunitionXResistanceEffect", menuName = "My Game/Card Effect/AmmunitionXResistanceEffect")]
public class AmmunitionXResistanceEffect : AmmunitionXEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.AmmunitionXResistance(value, target);
    }
    
}
