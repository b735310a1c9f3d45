/*
 * Card effect asset passing its value and target to TmpFrailAll; unlike TmpFrailEffect it isn't a
 * TargetCardEffect.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "TmpFrailAllEffect", menuName = "My Game/Card Effect/TmpFrailAllEffect")]
public class TmpFrailAllEffect : CardEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.TmpFrailAll(value, target);
    }
    
}
