/*
 * Card-effect asset that passes its value and target straight to EffectManager.Evade when
 * executed.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "EvadeEffect", menuName = "My Game/Card Effect/EvadeEffect")]
public class EvadeEffect : CardEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.Evade(value, target);
    }
    
}
