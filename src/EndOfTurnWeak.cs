/*
 * End-of-turn effect asset that passes its value and target to EffectManager.TmpWeak on execution.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "EndOfTurnWeak", menuName = "My Game/Card Effect/EndOfTurnWeak")]
public class EndOfTurnWeak : EndOfTurnEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.TmpWeak(value, target);
    }
    
}
