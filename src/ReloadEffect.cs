/*
 * Card effect asset forwarding its configured value and target to the effect manager's Reload.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ReloadEffect", menuName = "My Game/Card Effect/ReloadEffect")]
public class ReloadEffect : CardEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.Reload(value, target);
    }
    
}
