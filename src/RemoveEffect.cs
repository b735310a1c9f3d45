/*
 * Marker effect: Deck removes the card from the hero's deck instead of running it.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "RemoveEffect", menuName = "My Game/Card Effect/RemoveEffect")]
public class RemoveEffect : CardEffect
{   

    public override void ExecuteEffect(EffectManager effectManager, Caracter target)
    {
        Debug.Log("n'est pas cense etre appele");
    }
    
}
