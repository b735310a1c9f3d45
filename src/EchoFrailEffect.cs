/*
 * Echo card-effect asset that forwards its value and target to EffectManager.EchoFrail on
 * execution.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "EchoFrailEffect", menuName = "My Game/Card Effect/EchoFrailEffect")]
public class EchoFrailEffect : EchoEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.EchoFrail(value, target);
    }
    
}
