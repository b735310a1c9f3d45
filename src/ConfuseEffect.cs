/*
 * Targeted card-effect asset that forwards its value and target to EffectManager.Confuse on
 * execution.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ConfuseEffect", menuName = "My Game/Card Effect/ConfuseEffect")]
public class ConfuseEffect : TargetCardEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.Confuse(value, target);
    }
    
}
