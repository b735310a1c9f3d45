/*
 * Card-effect asset that passes its value and target straight to EffectManager.Force when
 * executed.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ForceEffect", menuName = "My Game/Card Effect/ForceEffect")]
public class ForceEffect : CardEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.Force(value, target);
    }
    
}
