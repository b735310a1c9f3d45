/*
 * Echo card-effect asset that forwards its value and target to EffectManager.EchoHeal on
 * execution.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "EchoHealEffect", menuName = "My Game/Card Effect/EchoHealEffect")]
public class EchoHealEffect : EchoEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.EchoHeal(value, target);
    }
    
}
