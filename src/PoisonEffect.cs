/*
 * Targeted card-effect asset calling EffectManager.Poison with its value and target, as
 * EndOfTurnPoison does.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "PoisonEffect", menuName = "My Game/Card Effect/PoisonEffect")]
public class PoisonEffect : TargetCardEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.Poison(value, target);
    }
    
}
