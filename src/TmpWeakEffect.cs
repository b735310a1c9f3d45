/*
 * Targeted card effect passing its configured value and target to the effect manager's TmpWeak.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "TmpWeakEffect", menuName = "My Game/Card Effect/TmpWeakEffect")]
public class TmpWeakEffect : TargetCardEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.TmpWeak(value, target);
    }
    
}
