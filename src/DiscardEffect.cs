/*
 * Card-effect asset that passes its value and target straight to EffectManager.Discard when
 * executed.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "DiscardEffect", menuName = "My Game/Card Effect/DiscardEffect")]
public class DiscardEffect : CardEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.Discard(value, target);
    }
    
}
