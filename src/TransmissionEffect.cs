/*
 * Targeted card effect asset passing its configured value and target to the effect manager's
 * Transmission routine.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "TransmissionEffect", menuName = "My Game/Card Effect/TransmissionEffect")]
public class TransmissionEffect : TargetCardEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.Transmission(value, target);
    }
    
}
