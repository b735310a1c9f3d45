/*
 * Card effect asset forwarding its configured value and target to the effect manager's Resistance
 * routine.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ResistanceEffect", menuName = "My Game/Card Effect/ResistanceEffect")]
public class ResistanceEffect : CardEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        effectManager.Resistance(value, target);
    }
    
}
