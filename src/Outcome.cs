using UnityEngine;

//outcome abstrait d'un encounter 

public abstract class Outcome : ScriptableObject
{
    //action à appliquer a l'encounter
    public abstract void ResolveEncounter(EncounterManager encounterManager);
}
