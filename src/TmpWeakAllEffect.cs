/*
 * Card effect asset passing its value and target to TmpWeakAll; unlike TmpWeakEffect it isn't a
 * TargetCardEffect.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "TmpWeakAllEffect", menuName = "My Game/Card Effect/TmpWeakAllEffect")]
public class TmpWeakAllEffect : CardEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.TmpWeakAll(value, target);
    }
    
}
