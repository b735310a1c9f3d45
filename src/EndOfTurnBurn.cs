/*
 * End-of-turn effect asset that calls EffectManager.Burn with its value and target, as BurnEffect
 * does.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "EndOfTurnBurn", menuName = "My Game/Card Effect/EndOfTurnBurn")]
public class EndOfTurnBurn : EndOfTurnEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.Burn(value, target);
    }
    
}
