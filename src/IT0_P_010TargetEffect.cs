/*
 * Targeted card-effect asset; on execution it passes its value and target to
 * EffectManager.IT0_P_010Target, nothing more.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "IT0_P_010TargetEffect", menuName = "My Game/Card Effect/IT0_P_010TargetEffect")]
public class IT0_P_010TargetEffect : TargetCardEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.IT0_P_010Target(value, target);
    }
    
}
