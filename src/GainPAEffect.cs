/*
 * Card-effect asset that passes its value and target straight to EffectManager.GainPA when
 * executed.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "GainPAEffect", menuName = "My Game/Card Effect/GainPAEffect")]
public class GainPAEffect : CardEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.GainPA(value, target);
    }
    
}
