/*
 * Card-effect asset that passes its value and target straight to EffectManager.Imune when
 * executed.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ImuneEffect", menuName = "My Game/Card Effect/ImuneEffect")]
public class ImuneEffect : CardEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.Imune(value, target);
    }
    
}
