/*
 * Card effect asset forwarding its configured value and target to the effect manager's Shield.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ShieldEffect", menuName = "My Game/Card Effect/ShieldEffect")]
public class ShieldEffect : CardEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.Shield(value, target);
    }
    
}
