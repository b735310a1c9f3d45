/*
 * Card-effect asset whose ExecuteEffect hands its value and target to
 * EffectManager.AmmunitionXShield and does nothing else.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "AmmunitionXShieldEffect", menuName = "My Game/Card Effect/AmmunitionXShieldEffect")]
public class AmmunitionXShieldEffect : AmmunitionXEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.AmmunitionXShield(value, target);
    }
    
}
