/*
 * Card effect asset whose ExecuteEffect passes the effect's value and target to
 * EffectManager.AddLightReloadToDeck.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "AddLightReloadToDeckEffect", menuName = "My Game/Card Effect/AddLightReloadToDeckEffect")]
public class AddLightReloadToDeckEffect : CardEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.AddLightReloadToDeck(value, target);
    }
    
}
