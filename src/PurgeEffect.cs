/*
 * Card-effect asset that passes its value and target straight to EffectManager.Purge when
 * executed.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "PurgeEffect", menuName = "My Game/Card Effect/PurgeEffect")]
public class PurgeEffect : CardEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.Purge(value, target);
    }
    
}
