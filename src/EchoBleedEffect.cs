/*
 * Echo card-effect asset that forwards its value and target to EffectManager.EchoBleed on
 * execution.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "EchoBleedEffect", menuName = "My Game/Card Effect/EchoBleedEffect")]
public class EchoBleedEffect : EchoEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.EchoBleed(value, target);
    }
    
}
