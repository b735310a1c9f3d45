/*
 * End-of-turn effect asset that calls EffectManager.Poison with its value and target, as
 * PoisonEffect does.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "EndOfTurnPoison", menuName = "My Game/Card Effect/EndOfTurnPoison")]
public class EndOfTurnPoison : EndOfTurnEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.Poison(value, target);
    }
    
}
