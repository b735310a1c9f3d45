/*
 * Holds the run's saved state. SaveData bundles the random generator state with hero, enemy,
 * encounter and reward data for JsonUtility. In Awake, SaveAndLoad reads SaveData.json from
 * persistent storage and hands the pieces to whichever managers are assigned; SaveGame writes them
 * back. Restoring Random.state lets a loaded run continue the random sequence from the point of
 * saving.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;


[System.Serializable]
public class SaveData
{
    public Random.State state;
    public HeroData heroData;
    public EnemiesList enemies;
    public EncounterData encounterData;
    public RewardData rewardData;

}

public class SaveAndLoad : MonoBehaviour
{
    public Hero hero;
    public TurnSystem turnSystem;
    public Deck deckManager;
    public EnemyManager enemyManager;
    public EncounterManager encounterManager;
    public RewardManager rewardManager;

    SaveData saveData;
    public HeroData heroData;
    public EnemiesList enemies;
    public EncounterData encounterData;
    public RewardData rewardData;



    void Awake()
    {
        string path = Application.persistentDataPath + "/SaveData.json";
        Debug.Log(path);
        // ReadAllText throws when the file is missing, so a scene with this component must be
        // entered only after a save has been written, as StartSave and SaveGame do.
        string json = File.ReadAllText(path);
        saveData = JsonUtility.FromJson<SaveData>(json);
        Random.state = saveData.state;
        heroData = saveData.heroData;
        enemies = saveData.enemies;
        encounterData = saveData.encounterData;
        rewardData = saveData.rewardData;

        // hero
        if (hero != null)
        {
            hero.heroData = heroData;
        }

        // turn
        if (turnSystem != null)
        {
            turnSystem.enemiesList = enemies.enemies;
            turnSystem.background.sprite = enemies.background;
        }

        // deck
        if(deckManager != null)
        {
            // A copy, so drawing and discarding change the Deck's list but not heroData.deck.
            deckManager.deckList = new List<CardData>(heroData.deck);
        }
        
        // enemyManager
        if(enemyManager != null)
        {
            enemyManager.summonData = enemies.summonableEnemy;
        }

        // encounterManager
        if (encounterManager != null)
        {
            encounterManager.encounterData = encounterData;
            encounterManager.hero = heroData;
        }

        // rewardManager
        if (rewardManager != null)
        {
            rewardManager.encounterData = encounterData;
            rewardManager.encounter = rewardData;
        }

    }

public void SaveGame()
    {
        saveData = new SaveData();
        saveData.state = Random.state;
        saveData.heroData = heroData;
        saveData.enemies = enemies;
        saveData.encounterData = encounterData;
        saveData.rewardData = rewardData;

        string json = JsonUtility.ToJson(saveData);
        File.WriteAllText(Application.persistentDataPath + "/SaveData.json", json);
    }



}
