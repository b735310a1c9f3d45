using UnityEngine;

/// <summary>
/// Declares no members; only derived types carry data.
/// </summary>
public class Data : ScriptableObject //scriptable object contenant des donnés generique pour sauvegarder le hero entre les scenes
{
    //EXEMPLE hero data contient les donnés du joueur
    
}
