/*
 * Area card-effect asset; on execution it passes its value and target to
 * EffectManager.IT0_P_010All, nothing more.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "IT0_P_010AllEffect", menuName = "My Game/Card Effect/IT0_P_010AllEffect")]
public class IT0_P_010AllEffect : AOECardEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.IT0_P_010All(value, target);
    }
    
}
