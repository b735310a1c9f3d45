/*
 * Calls EffectManager.Heal with its value and target; LoseLifeEffect subclasses it and overrides
 * this call.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "HealEffect", menuName = "My Game/Card Effect/HealEffect")]
public class HealEffect : CardEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.Heal(value, target);
    }
    
}
