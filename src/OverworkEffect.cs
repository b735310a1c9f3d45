/*
 * Card-effect asset that passes its value and target straight to EffectManager.Overwork when
 * executed.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "OverworkEffect", menuName = "My Game/Card Effect/OverworkEffect")]
public class OverworkEffect : CardEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.Overwork(value, target);
    }
    
}
