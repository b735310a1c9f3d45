/*
 * Echo card-effect asset that forwards its value and target to EffectManager.EchoBurn on
 * execution.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "EchoBurnEffect", menuName = "My Game/Card Effect/EchoBurnEffect")]
public class EchoBurnEffect : EchoEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.EchoBurn(value, target);
    }
    
}
