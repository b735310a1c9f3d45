/*
 * Card effect asset forwarding its configured value and target to the effect manager's SupprEcho.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "SupprEchoEffect", menuName = "My Game/Card Effect/SupprEchoEffect")]
public class SupprEchoEffect : CardEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.SupprEcho(value, target);
    }
    
}
