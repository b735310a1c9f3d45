/*
 * Starts a run. LaunchRun stops the audio, reseeds the random generator, writes the starting data
 * assigned in the inspector to SaveData.json and loads an introduction scene. TestBattle writes
 * the same data without reseeding and jumps to BattleScene. DisplayInfo plays a click and spawns
 * the class information menu.
 */
using UnityEngine;
using System.IO;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StartSave : MonoBehaviour
{

    SaveData saveData;
    public HeroData heroData;
    public EnemiesList enemies;
    public EncounterData encounterData;
    public RewardData rewardData;

    public GameObject classMenu;

    AudioManager audioManager;

    private void Start()
    {
        audioManager = GameObject.Find("AudioManager").GetComponent<AudioManager>();

    }

    public void LaunchRun()
    {
        audioManager.StopAllCoroutines();
        audioManager.StopAllMusic();
        audioManager.Play("start_click");
        // The seed is the millisecond part of the current time, 0 to 999, and the resulting state
        // is stored so later loads continue from it.
        Random.InitState(System.DateTime.Now.Millisecond);
        saveData = new SaveData();
        saveData.state = Random.state;
        saveData.heroData = heroData;
        saveData.enemies = enemies;
        saveData.encounterData = encounterData;
        saveData.rewardData = rewardData;

        string json = JsonUtility.ToJson(saveData);
        File.WriteAllText(Application.persistentDataPath + "/SaveData.json", json);

        // Both class cases start the purifier intro music and load IntroductionPurifier; for any
        // other class the save is written but no scene loads.
        switch (heroData.heroClass)
        {
            case CardClass.purifier:
                audioManager.PurifierIntro();
                SceneManager.LoadScene("IntroductionPurifier");
                break;
            case CardClass.psyker:
                audioManager.PurifierIntro();
                SceneManager.LoadScene("IntroductionPurifier");
                break;
        }
    }

        public void DisplayInfo()
    {
        audioManager.Play("click");
        Instantiate(classMenu, new Vector3(0, 0, 0), Quaternion.identity);

    }

    /// <summary>
    /// Writes the starting data with the current RNG state, then jumps straight to BattleScene.
    /// </summary>
    public void TestBattle()
    {
        audioManager.Play("click");
        saveData = new SaveData();
        saveData.state = Random.state;
        saveData.heroData = heroData;
        saveData.enemies = enemies;
        saveData.encounterData = encounterData;
        saveData.rewardData = rewardData;

        string json = JsonUtility.ToJson(saveData);
        File.WriteAllText(Application.persistentDataPath + "/SaveData.json", json);


        SceneManager.LoadScene("BattleScene");
    }
}
