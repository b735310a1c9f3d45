using System.Collections.Generic;
using UnityEngine;

//donnees de progression des encounters (sauvegarder entre les scenes)
[System.Serializable]
public class EncounterData
{
    public string biomeName;
    public int encounterNumber;
    /// <summary>
    /// Holds EncounterNode assets by reference.
    /// </summary>
    public List<EncounterNode> alreadyEncountered;
    /// <summary>
    /// The saved UnityEngine.Random state; restoring it lets random picks continue the same
    /// sequence after a scene change or reload.
    /// </summary>
    public Random.State state;
}

//noeud d'encounter
[CreateAssetMenu(fileName = "EncounterNode", menuName = "My Game/Encounter/EncounterNode")]
public class EncounterNode : ScriptableObject
{
    //le nom de l'encounter
    public string nodeName;
    //le text de l'encounter
    [TextArea(15, 30)]
    public string encounterNaration;
    //le fond de l'encounter
    public Sprite background;
    //le text de l'answer a l'encounter
    public string answerText;
    //l'outcome de l'encounter
    public Outcome outcome;
    //l'eventuelle liste d'enemie a l'encounter
    public EnemiesList enemies;
    //la liste des cartes de reward possibles
    public List<CardData> cardReward;
    //la liste des items de reward possibles
    public List<ItemData> itemReward;
    //si le joueur peu ignorer les reward
    public bool canChooseNothing;
    //le nombre de reward à proposer
    public int nbReward;
    //le nom du prochain biome
    public string nextBiome;
    //la liste des encounter pointé par l'encounter en cour
    public List<EncounterNode> answers;
}
