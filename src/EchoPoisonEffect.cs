/*
 * Echo card-effect asset that forwards its value and target unchanged to EffectManager.EchoPoison
 * on execution.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "EchoPoisonEffect", menuName = "My Game/Card Effect/EchoPoisonEffect")]
public class EchoPoisonEffect : EchoEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.EchoPoison(value, target);
    }
    
}
