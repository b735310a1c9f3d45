/*
 * End-of-turn effect asset that calls EffectManager.Bleed with its value and target, as
 * BleedEffect does.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "EndOfTurnBleed", menuName = "My Game/Card Effect/EndOfTurnBleed")]
public class EndOfTurnBleed : EndOfTurnEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.Bleed(value, target);
    }
    
}
