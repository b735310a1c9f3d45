/*
 * Card effect asset forwarding its configured value and target to the effect manager's SetHealth.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "SetHealthEffect", menuName = "My Game/Card Effect/SetHealthEffect")]
public class SetHealthEffect : CardEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.SetHealth(value, target);
    }
    
}
