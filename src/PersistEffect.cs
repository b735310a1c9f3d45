/*
 * Card-effect asset that passes its value and target straight to EffectManager.Persist when
 * executed.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "PersistEffect", menuName = "My Game/Card Effect/PersistEffect")]
public class PersistEffect : CardEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.Persist(value, target);
    }
    
}
