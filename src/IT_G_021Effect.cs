/*
 * Card-effect asset that passes its value and target straight to EffectManager.IT_G_021 when
 * executed.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "IT_G_021Effect", menuName = "My Game/Card Effect/IT_G_021Effect")]
public class IT_G_021Effect : CardEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.IT_G_021(value, target);
    }
    
}
