/*
 * Area card-effect asset; on execution it passes its value and target to EffectManager.ConfuseAll,
 * nothing more.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ConfuseAllEffect", menuName = "My Game/Card Effect/ConfuseAllEffect")]
public class ConfuseAllEffect : AOECardEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.ConfuseAll(value, target);
    }
    
}
