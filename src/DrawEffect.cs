/*
 * Card-effect asset that passes its value and target to EffectManager.Draw when executed.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "DrawEffect", menuName = "My Game/Card Effect/DrawEffect")]
public class DrawEffect : CardEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.Draw(value, target);
    }
    
}
