/*
 * Sets up a biome screen from the current encounter count. At encounters 4 and 8 it hides every
 * option object and shows the boss encounter. Any other count loads that biome's classic
 * EncounterNode assets instead.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class BiomeManager : MonoBehaviour
{
    public string biome;
    public int encounterNumber = 0;
    EncounterNode encounterOne;
    EncounterNode encounterTwo;
    EncounterNode encounterThree;
    private List<EncounterNode> encounterAlreadyDone;

    public TextMeshProUGUI biomeName;    
    public List<GameObject> options;    
    public GameObject BossEncounter;

    // Start is called before the first frame update
    void Start()
    {
        biomeName.text = biome + " : Rencontre " + encounterNumber.ToString();
        if(encounterNumber == 4)
        {
            foreach(GameObject g in options)
            {
                g.SetActive(false);
                BossEncounter.SetActive(true);
            }
        }    
        else if(encounterNumber == 8)
        {
            foreach (GameObject g in options)
            {
                g.SetActive(false);
                BossEncounter.SetActive(true);
            }
        }
        else
        {
            // The path is built from biome, so a biome value of "Forest" loads from
            // Resources/Encounter/Forest/ClassicEncounter.
            List<EncounterNode> listeEncounter = new List<EncounterNode>(Resources.LoadAll<EncounterNode>("Encounter/" + biome + "/ClassicEncounter"));
        }

        // The label shows the number from before this increment, so a count of 4 is shown as
        // "Rencontre 4".
        encounterNumber += 1;
    }
}
