/*
 * Card-effect asset that forwards its value and target unchanged to EffectManager.AmmunitionX when
 * the effect executes.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "AmmunitionXWithoutEffect", menuName = "My Game/Card Effect/AmmunitionXWithoutEffect")]
public class AmmunitionXWithoutEffect : AmmunitionXEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.AmmunitionX(value, target);
    }
    
}
