/*
 * End-of-turn effect asset that passes its value and target to EffectManager.TmpFrail on
 * execution.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "EndOfTurnFrail", menuName = "My Game/Card Effect/EndOfTurnFrail")]
public class EndOfTurnFrail : EndOfTurnEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.TmpFrail(value, target);
    }
    
}
