/*
 * Card-effect asset that passes its value and target straight to EffectManager.Inversion when
 * executed.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "InversionEffect", menuName = "My Game/Card Effect/InversionEffect")]
public class InversionEffect : CardEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.Inversion(value, target);
    }
    
}
