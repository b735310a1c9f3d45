/*
 * Card effect asset forwarding its configured value and target to the effect manager's ReducePsy.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ReducePsyEffect", menuName = "My Game/Card Effect/ReducePsyEffect")]
public class ReducePsyEffect : CardEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.ReducePsy(value, target);
    }
    
}
