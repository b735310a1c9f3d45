/*
 * Targeted card effect passing its configured value and target to the effect manager's TmpFrail.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "TmpFrailEffect", menuName = "My Game/Card Effect/TmpFrailEffect")]
public class TmpFrailEffect : TargetCardEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.TmpFrail(value, target);
    }
    
}
