/*
 * Drives the title screen. It shows the continue button only when SaveData.json exists, resumes a
 * saved run, and starts a new run with a confirmation when a save would be replaced. It also opens
 * the persistent options menu and quits. Every button plays a click or start sound through the
 * AudioManager found by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.IO;

public class TitleScreen : MonoBehaviour
{

    public GameObject continuButton;
    AudioManager audioManager;
    MainMenu mainMenu;

    public GameObject confirmWarning;

    string filePath;

    void Start()
    {
        filePath = Application.persistentDataPath + "/SaveData.json";

        
        audioManager = GameObject.Find("AudioManager").GetComponent<AudioManager>();
        mainMenu = GameObject.Find("MainMenu").GetComponent<MainMenu>();
        if (File.Exists(filePath))
        {
            continuButton.SetActive(true);
        }


        audioManager.TitleScreen();


    }

    public void OnClickContinu()
    {
        string json = File.ReadAllText(filePath);
        SaveData saveData = JsonUtility.FromJson<SaveData>(json);


        audioManager.Stop("titleIntro");
        audioManager.Stop("titleLoop");
        audioManager.StopAllCoroutines();
        audioManager.Play("start_click");
        // Plays the sound named after the saved biome; a null biomeName becomes an empty name.
        audioManager.Play(saveData.encounterData.biomeName ?? "");

        // A zero nbReward, which ItemReward sets after a random item draw, sends the player to
        // EncounterScene; any other count resumes BattleScene.
        if (saveData.rewardData.nbReward == 0)
        {
            SceneManager.LoadScene("EncounterScene");
        }
        else
        {
            SceneManager.LoadScene("BattleScene");
        }
    }

    public void OnClickNewGame()
    {
        if (File.Exists(filePath))
        {
            audioManager.Play("click");
            confirmWarning.SetActive(true);
        }
        else
        {
            audioManager.Play("click");
            SceneManager.LoadScene("CaracterSelection");
        }
    }
    public void OnClickConfirmNewGame()
    {
        // Deleting the old save keeps the continue button hidden if the player comes back to the
        // title before a new save is written.
        File.Delete(filePath);
        audioManager.Play("click");
        SceneManager.LoadScene("CaracterSelection");

    }
    public void OnClickCancelNewGame()
    {
        audioManager.Play("click");
        confirmWarning.SetActive(false);
    }

    public void OnClickOption()
    {
        audioManager.Play("click");
        mainMenu.mainMenu.SetActive(true);

    }

    public void OnClickQuit()
    {
        audioManager.Play("click");
        Application.Quit();
    }
}
