/*
 * AmmunitionXEffect asset whose ExecuteEffect forwards its value and the target to
 * EffectManager.AmmunitionXDraw, nothing more.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "AmmunitionXDrawEffect", menuName = "My Game/Card Effect/AmmunitionXDrawEffect")]
public class AmmunitionXDrawEffect : AmmunitionXEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.AmmunitionXDraw(value, target);
    }
    
}
