/*
 * Card-effect asset that passes its value and target straight to EffectManager.IT_G_022 when
 * executed.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "IT_G_022Effect", menuName = "My Game/Card Effect/IT_G_022Effect")]
public class IT_G_022Effect : CardEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.IT_G_022(value, target);
    }
    
}
