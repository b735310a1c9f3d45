/*
 * Targeted card effect passing its configured value and target to the effect manager's Weak.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "WeakEffect", menuName = "My Game/Card Effect/WeakEffect")]
public class WeakEffect : TargetCardEffect
{

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.Weak(value, target);
    }
    
}
