/*
 * AmmunitionXEffect asset whose ExecuteEffect only forwards its value and the target to
 * EffectManager.AmmunitionXA_P_062.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "AmmunitionXA_P_062Effect", menuName = "My Game/Card Effect/AmmunitionXA_P_062Effect")]
public class AmmunitionXA_P_062Effect : AmmunitionXEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.AmmunitionXA_P_062(value, target);
    }
    
}
