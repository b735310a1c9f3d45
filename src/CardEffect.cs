using UnityEngine;

public abstract class CardEffect : ScriptableObject
{
    //la valeur a laquelle l'effet est joué (écrite par la carte ou l'objet juste avant l'appel)
    public int value;
    public abstract void ExecuteEffect(EffectManager effectManager, Caracter target);
}
