/*
 * Echo card-effect asset that forwards its value and target unchanged to EffectManager.EchoDiscard
 * on execution.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "EchoDiscardEffect", menuName = "My Game/Card Effect/EchoDiscardEffect")]
public class EchoDiscardEffect : EchoEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.EchoDiscard(value, target);
    }
    
}
