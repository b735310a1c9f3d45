/*
 * Card effect asset whose ExecuteEffect passes its value and target on to
 * EffectManager.AddReloadToDeck.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "AddReloadToDeckEffect", menuName = "My Game/Card Effect/AddReloadToDeckEffect")]
public class AddReloadToDeckEffect : CardEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.AddReloadToDeck(value, target);
    }
    
}
