/*
 * Card-effect asset that passes its value and target to EffectManager.Psy when executed.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "PsyEffect", menuName = "My Game/Card Effect/PsyEffect")]
public class PsyEffect : CardEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.Psy(value, target);
    }
    
}
