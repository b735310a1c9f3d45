/*
 * Echo card-effect asset that forwards its value and target to EffectManager.EchoWeak on
 * execution.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "EchoWeakEffect", menuName = "My Game/Card Effect/EchoWeakEffect")]
public class EchoWeakEffect : EchoEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.EchoWeak(value, target);
    }
    
}
