/*
 * Card effect asset that forwards its value and target to EffectManager.Ammunition when executed.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "AmmunitionEffect", menuName = "My Game/Card Effect/AmmunitionEffect")]
public class AmmunitionEffect : CardEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.Ammunition(value, target);
    }
    
}
