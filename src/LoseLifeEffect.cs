/*
 * A HealEffect subclass whose override sends its value and target to EffectManager.LoseLife, not
 * Heal.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "LoseLifeEffect", menuName = "My Game/Card Effect/LoseLifeEffect")]
public class LoseLifeEffect : HealEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.LoseLife(value, target);
    }
    
}
