/*
 * Card effect asset forwarding its configured value and target to the effect manager's ResetForce
 * routine.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ResetForceEffect", menuName = "My Game/Card Effect/ResetForceEffect")]
public class ResetForceEffect : CardEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.ResetForce(value, target);
    }
    
}
